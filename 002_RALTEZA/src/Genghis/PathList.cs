using System.Collections.Specialized;

namespace Genghis
{
  /// <summary>
  /// The paths handed to IPathResolver.ResolvePathList, one string each, in the order they are
  /// resolved.
  /// </summary>
  public class PathList : StringCollection
  {
  }
}
