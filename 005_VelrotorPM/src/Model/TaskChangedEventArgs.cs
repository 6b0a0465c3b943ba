/*
 * Event argument classes for task changes and for assignment resource changes. Each
 * TaskChangedEventArgs constructor fills only the subject it is given, plus the change type. That
 * subject is a task (optionally with one of its parts), a link or an assignment, and the other
 * subject properties stay null. AssignmentResourceChangingEventArgs pairs an assignment with a
 * NewResource, and as a CancelEventArgs it carries a Cancel flag that handlers can set.
 */
using System;
using System.ComponentModel;

namespace Velrotor.PM.Model
{
	public class TaskChangedEventArgs : EventArgs
	{
		private Task task;
		private TaskPart taskPart;
		private Link link;
		private Assignment assignment;
		private TaskChangedType taskChangedType;

		public TaskChangedEventArgs(Task task, TaskPart taskPart, TaskChangedType taskChangedType)
		{
			this.task = task;
			this.taskPart = taskPart;
			this.taskChangedType = taskChangedType;
		}

		public TaskChangedEventArgs(Task task, TaskChangedType taskChangedType)
		{
			this.task = task;
			this.taskChangedType = taskChangedType;
		}

		/// <summary>
		/// The link and assignment forms leave Task null, so a handler must check which property is
		/// set before using it.
		/// </summary>
		public TaskChangedEventArgs(Link link, TaskChangedType taskChangedType)
		{
			this.link = link;
			this.taskChangedType = taskChangedType;
		}

		public TaskChangedEventArgs(Assignment assignment, TaskChangedType taskChangedType)
		{
			this.assignment = assignment;
			this.taskChangedType = taskChangedType;
		}

		public Assignment Assignment
		{
			get
			{
				return assignment;
			}
		}

		public Task Task
		{
			get
			{
				return task;
			}
		}

		public Link Link
		{
			get
			{
				return link;
			}
		}

		public TaskPart TaskPart
		{
			get
			{
				return taskPart;
			}
		}

		public TaskChangedType TaskChangedType
		{
			get
			{
				return taskChangedType;
			}
		}
	}

	public class AssignmentResourceChangingEventArgs : CancelEventArgs
	{
		private Assignment assignment;
		private Resource newResource;
		
		public AssignmentResourceChangingEventArgs(Assignment assignment, Resource newResource)
		{
			this.assignment = assignment;
			this.newResource = newResource;
		}
		public Assignment Assignment
		{
			get { return assignment; }
		}
		public Resource NewResource
		{
			get { return newResource; }
		}
	}
}
