using System.Collections.Generic;

namespace Dorrevia.T4CClient.models
{
    /// <summary>
    /// What the print viewer shows: the localized titles, the project's details and the rows.
    /// A title left empty leaves its line out.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class PrintDetails
    {
        public string parameterTitle;
        public string projectNameTitle;
        public string dateTitle;
        public string modelTitle;
        public string codeNoTitle;
        public string descTitle;
        public string m_projectname;
        public string m_date;
        public string m_controllermodel;
        public string m_codenumber;
        public string m_description;
        public string nameTitle;
        public string menuCodeTitle;
        public string unitTitle;
        public string minValueTitle;
        public string maxValueTitle;
        public string defaultValueTitle;
        public string valueTitle;
        public List<ParameterPrint> parameterList;
    }
}
