using System.Collections.Generic;
using Dorrevia.Framework;

namespace Dorrevia.T4CClient
{
    /// <summary>
    /// The new-file wizard's view of one product family (the *UIMgr classes). NewWizardUIInfoMgr
    /// creates the family's manager by reflection and calls it through this interface.
    /// </summary>
    public interface IDynamicUIConfigMgr
    {
        int Init(IController objIController, IControllerModel objIControllerModel);

        int ProductDetailWizardInfo(out ProductDetailWizardInfo objProductDetailWizardInfo);

        int ApplicationDetailsInfo(string application, out ApplicationDescriptionInfo objApplicationDescriptionImage);

        int SetControllerModel(ref ProjectInfo objProjectInfo);

        int GetControllerModel(out ProjectInfo objProjectInfo);

        int SetControllerSpecificInfo(ProjectInfo objProjectInfo);

        int AddInfo(string powerSupply, string spindle, string partNumber, out Dictionary<string, string> objProductInfo);
    }
}
