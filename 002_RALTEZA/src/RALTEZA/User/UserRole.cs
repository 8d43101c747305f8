/*
 * Roles a user can hold in the application.
 */
namespace RALTEZA.User
{
    public enum UserRole {
      /// <summary>
      /// Numbering starts at 1, so default(UserRole), which is 0, matches no named role.
      /// </summary>
      Administrator=1,
      Project_Manager=2,
      None=3
  };
}
