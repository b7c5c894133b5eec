// Stand-in for the outside toolkit's IClosable, which can't be had here: nothing calls a
// member of it, so it has none.
namespace Atheros.Toolkit {
    public interface IClosable {
    }
}
