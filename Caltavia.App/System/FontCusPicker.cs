/*
 * Holds a process-wide font family, starting as the generic monospace family, alongside a private
 * font collection.
 */
using System.Drawing;
using System.Drawing.Text;

namespace System;

public class FontCusPicker
{
    private static PrivateFontCollection _privateFontCollectionInstance = new();
    private static FontFamily _fontFamily = new FontFamily(GenericFontFamilies.Monospace);
    private static PrivateFontCollection _PrivateFontCollectionInstance { get => _privateFontCollectionInstance; set => _privateFontCollectionInstance = value; }
    public static FontFamily FontFamily { get => _fontFamily; set => _fontFamily = value; }

    /// <summary>
    /// Replaces the collection with a new one holding the font file at fontPath and switches
    /// FontFamily to that file's family; a file without a family leaves the generic sans-serif
    /// family.
    /// </summary>
    public static void Initialize(string fontPath)
    {
        _PrivateFontCollectionInstance = new();
        _PrivateFontCollectionInstance.AddFontFile(fontPath);
        FontFamily = _PrivateFontCollectionInstance.Families.Length > 0 ? _PrivateFontCollectionInstance.Families[0] : new FontFamily(GenericFontFamilies.SansSerif);
    }
}
