namespace Dorrevia.T4CClient.models
{
    /// <summary>
    /// Enum entries a visibility rule ("EC:key:n" collapse, "EV:key:n" visible) removes from or
    /// keeps in one parameter's list; each a comma list of enum values, e.g. "3,4".
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class EnumVisibility
    {
        public string CollapseData { get; set; }

        public string VisibleData { get; set; }
    }
}
