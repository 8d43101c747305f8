/*
 * Event signature for a path-resolved notification, carrying PathResolverEventArgs.
 */
namespace Genghis
{
  public delegate void PathResolvedEventHandler(object sender, PathResolverEventArgs e);
}
