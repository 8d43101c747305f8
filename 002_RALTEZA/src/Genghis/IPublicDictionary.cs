/*
 * Declares the read half of a dictionary: get by key, enumerate, test for a key, and read the
 * keys, values and size flags.
 */
using System.Collections.Generic;
using System.Collections;

namespace Genghis
{
  /// <summary>
  /// These members mirror the read side of IDictionary, while IPrivateDictionary carries the
  /// writes.
  /// </summary>
  public interface IPublicDictionary {
    #region IPublicDictionary
    object this[object key] { get; }
    #endregion

    #region IDictionary
    IDictionaryEnumerator GetEnumerator();
    bool Contains(object key);
    bool IsReadOnly { get; }
    ICollection Values { get; }
    ICollection Keys { get; }
    bool IsFixedSize { get; }
    #endregion
  }
}
