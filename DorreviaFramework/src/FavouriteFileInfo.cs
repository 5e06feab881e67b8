namespace Dorrevia.Framework
{
    /// <summary>
    /// The "FavouriteFileInfo" class has all of the properties which make up the information about the favourite file. This includes Name1, projectName and projectPath.
    /// </summary>

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class FavouriteFileInfo
    {
        /// <summary>
        /// All three properties start null. Nothing here checks that ProjectPath exists or belongs
        /// to ProjectName.
        /// </summary>
        public string ProjectName { get; set; }
        public string ProjectPath { get; set; }
        public string Name1 { set; get; }
    }
}
