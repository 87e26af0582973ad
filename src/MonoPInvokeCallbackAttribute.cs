/*
 * Marker attribute whose constructor takes a type but stores nothing.
 */
using System;

public sealed class MonoPInvokeCallbackAttribute : Attribute
{
  public MonoPInvokeCallbackAttribute(Type type)
  {
  }
}
