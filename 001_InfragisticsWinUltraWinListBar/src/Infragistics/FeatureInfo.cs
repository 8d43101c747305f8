/*
 * Holds compile-time string constants: one version label and several feature names, each string
 * matching the suffix of its constant's name.
 */
using System.Windows.Forms;

namespace Infragistics
{
    internal static class FeatureInfo
    {
        /// <summary>
        /// As const fields, these values are compiled into every caller, so a changed value only
        /// takes effect in callers once they are rebuilt.
        /// </summary>
        internal const string Version_9_2 = "9.2";
        internal const string FeatureName_ColumnMovingIndicators =
            "ColumnMovingIndicators";

        internal const string FeatureName_ControlContainerEditor =
            "ControlContainerEditor";

        internal const string FeatureName_RowSelectorStateSpecificImages = 
            "RowSelectorStateSpecificImages";

        internal const string FeatureName_UltraTilePanel =
            "UltraTilePanel";

        internal const string FeatureName_UltraTimeLineView =
            "UltraTimeLineView";

        // CellActiveAppearance in bands and columns, also column parent ActiveCellAppearance and ActiveRowAppearance
        internal const string FeatureName_CellActiveAppearance =
            "CellActiveAppearance";
    }
}
