/*
 * Maps a ThemeKind to a fresh palette object, where Purity gets a PalettePurity and every other
 * value, listed or not, gets a plain Palette.
 */
namespace Hippo
{
    /// <summary>
    /// Create IPalatte instance
    /// </summary>
    public class PaletteFactory
    {
        /// <summary>
        /// Each call builds a new palette, so separate callers never share one instance.
        /// </summary>
        public IPalette GetPaletteInstance(ThemeKind themeKind)
        {
            IPalette _palette = null;
            switch (themeKind)
            {
                case ThemeKind.Default:
                    _palette = new Palette();
                    break;
                case ThemeKind.Purity:
                    _palette = new PalettePurity();
                    break;
                case ThemeKind.Tree:
                    _palette = new Palette();
                    break;
                case ThemeKind.Window:
                    _palette = new Palette();
                    break;
                case ThemeKind.Custom:
                    _palette = new Palette();
                    break;
                // Values outside the named cases also land here, so the result is never null.
                default:
                    _palette= new Palette();
                    break;
            }
            return _palette;
        }
    }
}
