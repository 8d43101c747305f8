// placeholder: links (the paths IPathResolver.ResolvePathList resolves)
using System.Collections.Specialized;

namespace Genghis
{
  public class PathList : StringCollection
  {
  }
}
