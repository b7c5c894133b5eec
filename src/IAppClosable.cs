/*
 * Extends IClosable with registering and unregistering close tasks, each of which is handed an
 * Action.
 */
namespace Wcct.Infrastructure {
    using System;
    using Atheros.Toolkit;

    public interface IAppClosable : IClosable {
        void AddClosableTask(Action<Action> closeAction);

        bool RemoveClosableTask(Action<Action> closeAction);
    }
}
