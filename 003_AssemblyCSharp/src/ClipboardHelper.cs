/*
 * Reads and writes the system clipboard through Unity's GUIUtility.systemCopyBuffer, which is
 * looked up by reflection as a static non-public property and cached after the first successful
 * lookup.
 */
using System.Reflection;
using UnityEngine;

public class ClipboardHelper
{
  static PropertyInfo GetSystemCopyBufferProperty()
  {
    if (m_systemCopyBufferProperty == null)
    {
      var T = typeof(GUIUtility);
      m_systemCopyBufferProperty = T.GetProperty("systemCopyBuffer", BindingFlags.Static | BindingFlags.NonPublic);
      // When the lookup fails nothing is cached, so every clipBoard get or set throws.
      if (m_systemCopyBufferProperty == null)
        throw new System.Exception("Can't access internal member 'GUIUtility.systemCopyBuffer' it may have been removed / renamed");
    }

    return m_systemCopyBufferProperty;
  }

  public static string clipBoard
  {
    get
    {
      var sysCopyBuffProp = GetSystemCopyBufferProperty();
      return (string)sysCopyBuffProp.GetValue(null, null);
    }

    set
    {
      var sysCopyBuffProp = GetSystemCopyBufferProperty();
      sysCopyBuffProp.SetValue(null, value, null);
    }
  }

  static PropertyInfo m_systemCopyBufferProperty = null;
}
