/*
 * Holds a list entry pairing a display title with a symbol map; BuildTitle returns Title
 * unchanged.
 */
using CALTAVIA.Entity;

namespace CALTAVIA.AppShare.App
{
    public class SymbolMap_ForSymbolMapsLTbx
    {
        public string Title { get; set; }
        public T_L_TradeAccountBindSyb SymbolMap { get; set; }

        internal string BuildTitle()
        {
            return this.Title;
        }
    }
}
