/*
 * Reads a setting by key, typed by the requested Type and returned as object.
 */
using System;

namespace Cyvofen.Core.Wrappers
{
  public interface IAppSettingsReader
  {
    object GetValue(string key, Type type);
  }
}
