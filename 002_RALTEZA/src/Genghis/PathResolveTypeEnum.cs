/*
 * Chooses the form a path is resolved to.
 */
namespace Genghis
{
  public enum PathResolveTypeEnum {
    /// <summary>
    /// As the first member with value zero, UNC is the enum's default.
    /// </summary>
    UNC,
    Local
  }
}
