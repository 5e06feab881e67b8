/*
 * Implements both controller interfaces for another controller family only as placeholders: each
 * of the seven members throws NotImplementedForERCUIException, so any call on this manager ends in
 * that exception.
 */
using Dorrevia.Framework;
using Dorrevia.T4CClient;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Dorrevia.T4CClient
{
    [ExcludeFromCodeCoverage]
    public class ERCUIMgr : IDynamicUIConfigMgr, IControllerModel
    {
        public int SetControllerSpecificInfo(ProjectInfo objProjectInfo)
        {
            throw new NotImplementedForERCUIException();
        }

        public int AddInfo(string powerSupply, string spindle, string partNumber, out Dictionary<string, string> objProductInfo)
        {
            throw new NotImplementedForERCUIException();
        }

        public int ApplicationDetailsInfo(string application, out ApplicationDescriptionInfo objApplicationDescriptionImage)
        {
            throw new NotImplementedForERCUIException();
        }

        /// <summary>
        /// Init throws as well, so this manager never stores controller interfaces and holds no
        /// state.
        /// </summary>
        public int Init(IController objIController, IControllerModel objIControllerModel)
        {
            throw new NotImplementedForERCUIException();
        }

        public int ProductDetailWizardInfo(out ProductDetailWizardInfo objProductDetailWizardInfo)
        {
            throw new NotImplementedForERCUIException();
        }

        public int SetControllerModel(ref ProjectInfo objProjectInfo)
        {
            throw new NotImplementedForERCUIException();
        }

        public int GetControllerModel(out ProjectInfo objProjectInfo)
        {
            throw new NotImplementedForERCUIException();
        }

        /// <summary>
        /// Its fixed Message names ERCUIMgr, so a caught instance shows which manager was called.
        /// </summary>
        public class NotImplementedForERCUIException : Exception
        {
            public override string Message
            {
                get
                {
                    return "The interface not implemented in ERCUIMgr";
                }
            }
        }
    }
}
