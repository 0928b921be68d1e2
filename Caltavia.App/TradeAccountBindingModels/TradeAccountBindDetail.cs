/*
 * Extends the bind entity with selected and enabled flags and two lists of
 * T_L_TradeAccountBindSyb, SymbolMaps and RemovedSymbolMaps, which stay null until assigned.
 */
using CALTAVIA.Entity;

namespace TradeAccountBindingModels
{
    internal class TradeAccountBindDetail : T_L_TradeAccountBind
    {
        internal bool IsSelected { get; set; }
        internal bool IsEnabled { get; set; }

        internal List<T_L_TradeAccountBindSyb> SymbolMaps { get; set; }
        internal List<T_L_TradeAccountBindSyb> RemovedSymbolMaps { get; set; }
    }
}
