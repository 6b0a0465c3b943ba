using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Velrotor.PM.Model;
using Velrotor.ProjectManager;
using Xunit;

namespace Velrotor.Tests.Part006
{
	/// <summary>
	/// The main window as Program creates it, shown (no Application.Run) on a thread of its own
	/// that pumps messages between the steps the tests hand it. The services it registers are
	/// static, so one window serves the whole collection.
	/// </summary>
	public sealed class AppFixture : IDisposable
	{
		private readonly BlockingCollection<Action> steps = new BlockingCollection<Action>();
		private readonly Thread thread;

		public AppFixture()
		{
			thread = new Thread(Pump);
			thread.SetApartmentState(ApartmentState.STA);
			thread.IsBackground = true;
			thread.Start();
			Run(() =>
			{
				Form = new AppForm();
				Form.Show();
			});
		}

		public AppForm Form { get; private set; }

		private void Pump()
		{
			while (true)
			{
				Action step;
				if (steps.TryTake(out step, 10))
				{
					if (step == null)
					{
						return;
					}
					step();
				}
				Application.DoEvents();
				// As the message loop of Application.Run does once the queue is empty.
				if (steps.Count == 0)
				{
					Application.RaiseIdle(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Runs the step on the window's thread, lets it handle the messages that follow and
		/// rethrows what the step threw.
		/// </summary>
		public T Run<T>(Func<T> step)
		{
			T result = default(T);
			Exception error = null;
			using (ManualResetEventSlim done = new ManualResetEventSlim())
			{
				steps.Add(() =>
				{
					try
					{
						result = step();
						Application.DoEvents();
					}
					catch (Exception e)
					{
						error = e;
					}
					done.Set();
				});
				Assert.True(done.Wait(TimeSpan.FromMinutes(1)), "the window's thread did not answer");
			}
			if (error != null)
			{
				throw new InvalidOperationException(error.Message, error);
			}
			return result;
		}

		public void Run(Action step)
		{
			Run<object>(() => { step(); return null; });
		}

		/// <summary>
		/// The program's own texts, to find menu items and buttons by what they show.
		/// </summary>
		public static readonly ResourceManager Texts = new ResourceManager("Velrotor.ProjectManager.Properties.Resources", typeof(AppForm).Assembly);

		/// <summary>
		/// The registered document (its type is internal to the program).
		/// </summary>
		public static object Document
		{
			get { return ClientServices.GetService(typeof(AppForm).Assembly.GetType("Velrotor.ProjectManager.Documents.IDocument")); }
		}

		/// <summary>
		/// The project of the registered document.
		/// </summary>
		public static Project DocumentProject
		{
			get { return (Project)Get(Document, "Project"); }
		}

		/// <summary>
		/// Calls a method of any access on the object, or on the type for a static one, and
		/// rethrows what it threw.
		/// </summary>
		public static object Call(object target, string name, params object[] args)
		{
			Type type = target as Type ?? target.GetType();
			try
			{
				return type.GetMethod(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target is Type ? null : target, args);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}

		/// <summary>
		/// Builds a project that starts on the date in a document of its own, saves it to the
		/// path and opens that file in the window's document: Mono's grid fails on the first task
		/// added in code to the list it shows.
		/// </summary>
		public static Project OpenBuilt(string path, DateTime start, Action<Project, object> build)
		{
			object writer = Activator.CreateInstance(typeof(AppForm).Assembly.GetType("Velrotor.ProjectManager.Documents.DocumentImpl"), true);
			Call(writer, "New");
			Project project = (Project)Get(writer, "Project");
			project.Start = start;
			build(project, writer);
			Call(writer, "SaveAs", path);
			Call(Document, "Open", path);
			return project;
		}

		public static Task AddTask(Project project, string name, Task parent, DateTime start, decimal days)
		{
			Task task = new Task();
			task.Name = name;
			project.Tasks.Add(task, parent);
			task.Parts.Add(new TaskPart(start, new Length(LengthUnit.Day, days)));
			return task;
		}

		public static T Find<T>(Control root) where T : Control
		{
			foreach (Control child in root.Controls)
			{
				T found = child as T ?? Find<T>(child);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		/// <summary>
		/// A field or property of any access, declared by the object's type or a base type.
		/// </summary>
		public static object Get(object target, string name)
		{
			const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			Type type = target.GetType();
			while (type.GetField(name, Any) == null && type.GetProperty(name, Any) == null)
			{
				type = type.BaseType;
			}
			FieldInfo field = type.GetField(name, Any);
			return field != null ? field.GetValue(target) : type.GetProperty(name, Any).GetValue(target, null);
		}

		/// <summary>
		/// The main menu item at the path of item names, such as "File", "New".
		/// </summary>
		public ToolStripMenuItem Menu(params string[] path)
		{
			ToolStripMenuItem item = (ToolStripMenuItem)Form.MainMenuStrip.Items[path[0]];
			foreach (string name in path.Skip(1))
			{
				item = (ToolStripMenuItem)item.DropDownItems[name];
			}
			return item;
		}

		public ToolStripPanel Toolbars
		{
			get { return Find<ToolStripContainer>(Form).TopToolStripPanel; }
		}

		public ToolStrip Toolbar(string name)
		{
			return (ToolStrip)Toolbars.Controls[name];
		}

		/// <summary>
		/// The toolbar's button that shows the program's text of that name.
		/// </summary>
		public ToolStripItem Button(string toolbar, string textName)
		{
			return Toolbar(toolbar).Items.Cast<ToolStripItem>().Single(i => i.Text == Texts.GetString(textName));
		}

		/// <summary>
		/// Runs the steps with the Resources view shown, and shows the Tasks view again after them.
		/// </summary>
		public void InResourcesView(Action steps)
		{
			Button("Standard", "Text_Resources").PerformClick();
			try
			{
				steps();
			}
			finally
			{
				Button("Standard", "Text_Tasks").PerformClick();
			}
		}

		/// <summary>
		/// Acts on the next modal dialog of the type (and match) from a timer, so that a step can
		/// open the dialog and have it answered while it runs. Disposing the timer stops waiting.
		/// </summary>
		public static System.Windows.Forms.Timer WhenShown<T>(Action<T> act, Func<T, bool> match = null) where T : Form
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 20;
			timer.Tick += delegate
			{
				T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Modal && f.Visible && (match == null || match(f)));
				if (form != null)
				{
					timer.Dispose();
					act(form);
				}
			};
			timer.Start();
			return timer;
		}

		/// <summary>
		/// Presses the button of the given text in the next dialog that has one.
		/// </summary>
		public static System.Windows.Forms.Timer Answer(string button)
		{
			Func<Form, Button> find = form => form.Controls.OfType<Button>().FirstOrDefault(b => b.Text == button);
			return WhenShown<Form>(form => find(form).PerformClick(), form => find(form) != null);
		}

		/// <summary>
		/// Answers the next file dialog (Mono's own) with the path.
		/// </summary>
		public static void SaveAs(string path)
		{
			WhenShown<Form>(form =>
			{
				form.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
				form.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
			}, form => form.Controls.OfType<Button>().Any(b => b.Text == "Save"));
		}

		public void Dispose()
		{
			Run(() => Form.Dispose());
			steps.Add(null);
		}
	}

	[CollectionDefinition("AppForm")]
	public class AppFormCollection : ICollectionFixture<AppFixture>
	{
	}
}
