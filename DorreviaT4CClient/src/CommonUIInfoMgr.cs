/*
 * Lazily builds one CommonUIInfo bundle of resource, culture, controller-model and project
 * objects, and hands back that same bundle on later calls.
 */
using Dorrevia.Framework;
using System.Diagnostics.CodeAnalysis;

namespace Dorrevia.T4CClient
{
   //Framework Developer shouldn't change this file
    [ExcludeFromCodeCoverage]
    class CommonUIInfoMgr
    {
        CommonUIInfo objCommonUIInfo = null;

        public CommonUIInfo Init(IController objIController)
        {
            // Before the first build, a null controller makes the call return null. After the
            // first build, every call returns the existing bundle, even one made with null.
            if (objIController != null && objCommonUIInfo == null)
            {
                objCommonUIInfo = new CommonUIInfo();
                objCommonUIInfo.objIResource = new KPResource();
                objCommonUIInfo.objICulture = new UICultureKey( objIController);
                objCommonUIInfo.objIControlelrModel = new ControllerModel();
                objCommonUIInfo.objProjectInfo = new ProjectInfo();
            }

            return objCommonUIInfo;
        }
    }
}
