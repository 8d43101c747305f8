/*
 * Resolves paths either one at a time or as a whole list, with the caller choosing the target form
 * each time.
 */
namespace Genghis
{
  public interface IPathResolver
  {
    IResolvedPathList ResolvePathList(PathList PathList, PathResolveTypeEnum ResolutionType);
    string ResolvePath(string Path, PathResolveTypeEnum ResolutionType);
  }
}
