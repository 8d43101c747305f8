/*
 * Exposes resolved paths, read by string key or by numeric position.
 */
namespace Genghis
{
  public interface IResolvedPathList : IPublicDictionary {
    string this[string key] { get; }
    /// <summary>
    /// A long index gives positional access beside the lookup by key.
    /// </summary>
    string this[long index] { get; }
    bool Contains(string key);
  }
}
