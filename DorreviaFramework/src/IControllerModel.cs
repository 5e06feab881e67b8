/*
 * Declares a contract for reading and storing a controller's project model as ProjectInfo.
 */
namespace Dorrevia.Framework
{
    public interface IControllerModel
    {
        int GetControllerModel(out ProjectInfo objProjectInfo);

        int SetControllerModel(ref ProjectInfo objProjectInfo);
    }
}
