/*
 * Implements both the dynamic UI configuration and controller model interfaces without any state
 * or behavior. Every interface method throws NotImplementedForEETUIException as soon as it is
 * entered, so a caller gets that exception instead of an int status.
 */
using Dorrevia.Framework;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace Dorrevia.T4CClient
{
    [ExcludeFromCodeCoverage]
    public class EETUIMgr:IDynamicUIConfigMgr, IControllerModel
    {
        /// <summary>
        /// Throws before the argument is read, so a null ProjectInfo gives the same exception as
        /// any other value.
        /// </summary>
        public int SetControllerSpecificInfo(ProjectInfo objProjectInfo)
        {
            throw new NotImplementedForEETUIException();            
        }

        public int AddInfo(string powerSupply, string spindle, string partNumber, out Dictionary<string, string> objProductInfo)
        {
            throw new NotImplementedForEETUIException();
        }

        public int ApplicationDetailsInfo(string application, out ApplicationDescriptionInfo objApplicationDescriptionImage)
        {
            throw new NotImplementedForEETUIException();
        }

        public int Init(IController objIController, IControllerModel objIControllerModel)
        {
            throw new NotImplementedForEETUIException();
        }

        public int ProductDetailWizardInfo(out ProductDetailWizardInfo objProductDetailWizardInfo)
        {
            throw new NotImplementedForEETUIException();
        }

        public int SetControllerModel(ref ProjectInfo objProjectInfo)
        {
            throw new NotImplementedForEETUIException();
        }

        public int GetControllerModel(out ProjectInfo objProjectInfo)
        {
            throw new NotImplementedForEETUIException();
        }

        /// <summary>
        /// Thrown by every member of this class. It takes no inner exception and overrides Message
        /// with fixed text instead of passing text to the base constructor, so the message is the
        /// same wherever it is raised.
        /// </summary>
        public class NotImplementedForEETUIException : Exception
        {
            public NotImplementedForEETUIException()
            {
            }
            public override string Message
            {
                get { return "The interface not implemented in EETUIMgr"; }
            }
        }
    }
}
