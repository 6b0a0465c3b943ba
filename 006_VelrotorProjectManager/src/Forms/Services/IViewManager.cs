/*
 * Registers view control types under a name with display text, and shows a registered view by that
 * name.
 */
using System;

namespace Velrotor.ProjectManager.Forms.Services
{
    public interface IViewManager
    {
        void Register(string name, string text, Type viewControlType);
        void Show(string name);
    }
}
