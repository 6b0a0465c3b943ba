/*
 * A serializable link list tied to a task, adding nothing to its base.
 */
using System;

namespace Velrotor.PM.Model
{
    [Serializable]
    public class LinkSuccessorList : LinkList
    {
        public LinkSuccessorList(Task task) : base(task)
        {
        }
    }
}
