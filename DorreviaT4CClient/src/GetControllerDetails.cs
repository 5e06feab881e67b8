/*
 * Turns a controller's product-name strings into a de-duplicated list of values for one selection
 * field. GetControllerSpecificDetails queries the controller, scoped by the project's Name0 and
 * Name1. It then sorts the returned strings, splits each on ';' and keeps each piece once, in the
 * order first seen.
 */
using System.Collections.Generic;
using System.Linq;
namespace Dorrevia.T4CClient
{
    public class GetControllerDetails
    {
        #region METHODS

        /// <summary>
        /// Appends the piece at jIndex only when an equal string is not already in the list.
        /// </summary>
        private void addToControllerSpecificDetails(string[] NameValues, int jIndex, ref System.Collections.Generic.List<string> controllerSpecificDetails)
        {
            if (!controllerSpecificDetails.Contains(NameValues[jIndex].ToString()))
            {
                controllerSpecificDetails.Add(NameValues[jIndex].ToString());
            }
        }

        public int GetControllerSpecificDetails(string info, Framework.IController mobjIController, Framework.IControllerModel mobjIControllerModel, Framework.ProjectInfo mobjProjectInfo, out List<string> controllerSpecificDetails)
        {
            int iStat = 0;
            controllerSpecificDetails = new List<string>();
            // If either reference is null, no query is made and the result is 0 with an empty
            // list.
            if ((null != mobjIController) && (null != mobjIControllerModel))
            {
                string[] names;

                iStat = mobjIController.GetProductsNamesList(mobjProjectInfo.Name0, mobjProjectInfo.Name1, info, false, out names);
                // Sorting happens before the status is checked. For sorted names {"a;b", "b;c"}
                // the result is {"a", "b", "c"}.
                names = names.OrderBy(item => item).ToArray();
                // A status of 1 with no names still returns 1, with an empty list.
                if (iStat == 1 && names.Length != 0)
                {
                    for (int items = 0; items < names.Length; items++)
                    {
                        string[] NameValues = names[items].ToString().Split(';');

                        for (int jIndex = 0; jIndex < NameValues.Length; jIndex++)
                        {
                            addToControllerSpecificDetails(NameValues, jIndex, ref controllerSpecificDetails);
                        }
                    }
                }
            }
            return iStat;
        }

        #endregion // METHODS
    }
}
