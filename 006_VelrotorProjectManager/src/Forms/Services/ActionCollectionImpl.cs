/*
 * Keeps the desktop's registry of actions, storing each action at most once and skipping null, and
 * finds an action by name.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using Velrotor.Collections;

namespace Velrotor.ProjectManager.Forms.Services
{
    interface IActionCollection : ICollection<IAction>
    {
        IAction this[string name] { get; }
    }

    class ActionCollectionImpl : CollectionBase<IAction>, IActionCollection
    {
        public void Add(IAction action)
        {
            // The duplicate test uses the base Contains, so adding the same action twice leaves a
            // single entry, and a null action is dropped silently.
            if (action != null && !Contains(action))
            {
                base.Add(action);
            }
        }

        #region IActionCollection Members

        public IAction this[string name]
        {
            get
            {
                // Linear scan that returns the first action whose Name equals name, compared
                // case-sensitively and ordinally, or null when nothing matches.
                foreach (IAction action in this)
                {
                    if (action.Name == name)
                    {
                        return action;
                    }
                }
                return null;
            }
        }

        #endregion
    }
}
