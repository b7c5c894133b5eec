/*
 * Severity of an Indication, rising from Tip to Error; Tip is the default.
 */
namespace Wcct.Infrastructure {
    public enum IndicationCategory {
        Tip,

        Information,

        Warning,

        Error
    }
}
