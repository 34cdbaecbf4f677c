/*
 * Escapes a string with Uri.EscapeDataString and then swaps one resolved substring for another.
 */
using System;

public static class UrlHelper
{
    public static string EscapeUrlComponent(
        string a)
    {
        return Uri.EscapeDataString(a).Replace(StringResolver.ResolveString(982723408), StringResolver.ResolveString(982753653));
    }
}
