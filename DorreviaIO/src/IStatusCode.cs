/*
 * Declares a lookup from an integer error number to descriptive text.
 */
namespace Dorrevia.IO
{
  public interface IStatusCode
  {
    string GetStatusDescription(int ErrorNumber);
  }
}
