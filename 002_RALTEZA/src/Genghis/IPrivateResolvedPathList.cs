/*
 * Adds string-keyed write members on top of the object-keyed dictionary writes.
 */
namespace Genghis
{
  internal interface IPrivateResolvedPathList : IPrivateDictionary {
    string this[string key] { set; }
    void Remove(string key);
    void Add(string key, string value);
    /// <summary>
    /// The new modifier hides the inherited Clear, so both declarations appear on any implementer.
    /// </summary>
    new void Clear();
  }
}
