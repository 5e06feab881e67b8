/*
 * Manages FavouriteFileInfo entries. Single entries are added or removed by project name, path and
 * name1, and adding outputs the resulting ObservableCollection. SetFavouriteFile instead takes a
 * whole collection.
 */
using System;

namespace Dorrevia.Framework
{
    public interface IFavouriteFileMgr
    {
        int Init();
        int SetFavouriteFileList(String projectName, String projectPath, string name1, out System.Collections.ObjectModel.ObservableCollection<FavouriteFileInfo> projectList);

        int GetFavouriteFileList(out System.Collections.ObjectModel.ObservableCollection<FavouriteFileInfo> projectList);

       int SetFavouriteFile(System.Collections.ObjectModel.ObservableCollection<FavouriteFileInfo> projectList);

        int RemoveFavouriteFile(String projectName, String projectPath, string name1);
    }
}
