/*
 * Kinds of alert for a master list, project or contact that is not found.
 */
namespace RALTEZA
{

  public enum AlertMessageType
  {
      /// <summary>
      /// Zero makes MasterListNotFound the default value.
      /// </summary>
      MasterListNotFound=0,
      ProjectNotFound=1,
      ContactNotFound=2,
  }

} // namespace RALTEZA
