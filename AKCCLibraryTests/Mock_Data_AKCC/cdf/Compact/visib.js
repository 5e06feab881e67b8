if (RuleId == 0) return 1;
