// Stand-in for the outside toolkit's logger contract, which can't be had here: the caller
// implements ILogger and registers it in the ServiceLocator.
namespace Atheros.Toolkit.Logging {
    public enum Category {
        Info,

        Warn,

        Error
    }

    public interface ILogger {
        void Log(Category category, string message);
    }
}
