/*
 * Declares the write half of a dictionary with object keys: setting by key, adding, removing and
 * clearing.
 */
using System.Collections.Generic;
using System.Collections;

namespace Genghis
{
  /// <summary>
  /// Being internal, these write members cannot be seen outside the assembly, while
  /// IPublicDictionary exposes the matching reads publicly.
  /// </summary>
  internal interface IPrivateDictionary {
    #region IPublicDictionary
    object this[object key] { set; }
    #endregion

    #region IDictionary
    void Remove(object key);
    void Add(object key, object value);
    void Clear();
    #endregion
  }
}
