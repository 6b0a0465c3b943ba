using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using Velrotor.PM.Model;
using Velrotor.PM.Model.Time;

namespace Velrotor.ProjectManager.Documents
{
	/// <summary>
	/// The program's one document. New, Load, Close and Save are implemented explicitly, so the
	/// public methods of the same names can start those steps.
	/// </summary>
	internal class DocumentImpl : IDocument
	{
		#region Fields

		private EventHandler newHandler;
		private EventHandler loadHandler;
		private EventHandler closeHandler;
		private EventHandler saveHandler;

		private string fileName;
		private Project project;
		private ResourceList resources;
		private ChartSettings chartSettings;
		private NationalSettings nationalSettings;
		// Changes that Project.IsModified does not see, such as the national settings.
		private bool modified;

		// Views replace the thread's culture with the document's currency, so the user's own
		// culture is kept for new documents.
		private CultureInfo culture;

		#endregion

		#region Constructors

		/// <summary>
		/// The document is empty until New or Open.
		/// </summary>
		internal DocumentImpl()
		{
			this.culture = CultureInfo.CurrentCulture;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Replaces the document with an empty project, then raises New, so listeners find the new
		/// project, resources and settings in place.
		/// </summary>
		internal void New()
		{
			this.resources = new ResourceList();
			this.project = new Project(this.resources);
			this.chartSettings = new ChartSettings();

			NationalSettings settings = new NationalSettings();
			settings.CurrencySymbol = this.culture.NumberFormat.CurrencySymbol;
			settings.CurrencyPositivePattern = this.culture.NumberFormat.CurrencyPositivePattern;
			this.nationalSettings = settings;

			this.fileName = null;
			this.modified = false;

			OnNew();
		}

		private void OnNew()
		{
			if (newHandler != null)
			{
				newHandler(this, new EventArgs());
			}
		}

		/// <summary>
		/// Raises Close, then starts a new, empty project, so the views never keep showing the
		/// closed one.
		/// </summary>
		internal void Close()
		{
			OnClose();
			New();
		}

		internal void Save()
		{
			SaveAs(this.fileName);
		}

		/// <summary>
		/// Raises Save first, so the views store their state in the chart settings, then writes
		/// the file, and only once it is written takes its name and clears the modified state.
		/// </summary>
		internal void SaveAs(string fileName)
		{
			OnSave();

			projectChartDocument file = WriteFile();
			XmlSerializer serializer = new XmlSerializer(typeof(projectChartDocument));
			using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
			{
				serializer.Serialize(stream, file);
			}

			this.fileName = fileName;
			ResetModified();
		}

		private void ResetModified()
		{
			this.modified = false;
			this.project.IsModified = false;
			this.resources.IsModified = false;
		}

		private void OnLoad()
		{
			if (loadHandler != null)
			{
				loadHandler(this, new EventArgs());
			}
		}

		private void OnClose()
		{
			if (closeHandler != null)
			{
				closeHandler(this, new EventArgs());
			}
		}

		private void OnSave()
		{
			if (saveHandler != null)
			{
				saveHandler(this, new EventArgs());
			}
		}

		private void OnNationalSettingsChanged()
		{
			if (NationalSettingsChanged != null)
			{
				NationalSettingsChanged(this, new EventArgs());
			}
		}

		#endregion

		#region IDocument Members

		event EventHandler IDocument.New
		{
			add { newHandler += value; }
			remove { newHandler -= value; }
		}

		event EventHandler IDocument.Load
		{
			add { loadHandler += value; }
			remove { loadHandler -= value; }
		}

		event EventHandler IDocument.Close
		{
			add { closeHandler += value; }
			remove { closeHandler -= value; }
		}

		event EventHandler IDocument.Save
		{
			add { saveHandler += value; }
			remove { saveHandler -= value; }
		}

		public event EventHandler NationalSettingsChanged;

		/// <summary>
		/// Null for a document that has never been saved.
		/// </summary>
		public string FileName
		{
			get { return fileName; }
		}

		public Project Project
		{
			get { return project; }
		}

		/// <summary>
		/// The same list as Project.Resources.
		/// </summary>
		public ResourceList Resources
		{
			get { return resources; }
		}

		public ChartSettings ChartSettings
		{
			get { return chartSettings; }
		}

		public NationalSettings NationalSettings
		{
			get { return nationalSettings; }
			set
			{
				nationalSettings = value;
				modified = true;
				OnNationalSettingsChanged();
			}
		}

		public bool IsModified
		{
			get { return modified || (project != null && (project.IsModified || resources.IsModified)); }
		}

		/// <summary>
		/// Reads the whole file into a new project before anything is replaced, so a file that
		/// cannot be read leaves the open project as it was. Load is raised last.
		/// </summary>
		public void Open(string fileName)
		{
			projectChartDocument file;
			XmlSerializer serializer = new XmlSerializer(typeof(projectChartDocument));
			using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
			{
				file = (projectChartDocument)serializer.Deserialize(stream);
			}

			ResourceList newResources = ReadResources(file.resources);
			Project newProject = ReadProject(file.project, newResources);

			ChartSettings newChartSettings = new ChartSettings();
			if (file.chartSettings != null)
			{
				newChartSettings.ThemeName = file.chartSettings.themeName;
				newChartSettings.TimescaleStartDate = file.chartSettings.timescaleStartDate;
				newChartSettings.TimescaleZoom = file.chartSettings.timescaleZoom;
			}
			else
			{
				// The views keep their own zoom and start for these values.
				newChartSettings.TimescaleStartDate = DateTime.MinValue;
				newChartSettings.TimescaleZoom = -1;
			}

			// A file without national settings shows the user's own currency, as a new document does.
			NationalSettings newNationalSettings = new NationalSettings();
			newNationalSettings.CurrencySymbol = file.nationalSettings != null ? file.nationalSettings.currencySymbol : this.culture.NumberFormat.CurrencySymbol;
			newNationalSettings.CurrencyPositivePattern = file.nationalSettings != null ? file.nationalSettings.currencyPositivePattern : this.culture.NumberFormat.CurrencyPositivePattern;

			this.resources = newResources;
			this.project = newProject;
			this.chartSettings = newChartSettings;
			this.nationalSettings = newNationalSettings;
			this.fileName = fileName;
			ResetModified();

			OnLoad();
		}

		#endregion

		#region Reading

		/// <summary>
		/// Resources come first, since the assignments of the tasks refer to them by id.
		/// </summary>
		private static ResourceList ReadResources(resource[] items)
		{
			ResourceList list = new ResourceList();
			if (items == null)
			{
				return list;
			}
			foreach (resource item in items)
			{
				Resource resource = new Resource();
				resource.Id = item.id;
				resource.Name = item.name;
				resource.ResourceType = (ResourceType)item.resourceType;
				resource.AvailableUnits = item.availableUnits;
				resource.PerUseCost = item.perUseCost;
				if (item.standardRate != null)
				{
					resource.StandardRate = new Rate((RateUnit)item.standardRate.unit, item.standardRate.value);
				}
				list.Add(resource);
			}
			return list;
		}

		/// <summary>
		/// The calendar is set before the tasks, so they are laid out on it. Tasks are inserted in
		/// list order, a parent before its children, each unlinked as TaskList requires; their
		/// assignments follow the insert, and the links are added once every task is in.
		/// </summary>
		private static Project ReadProject(project item, ResourceList resources)
		{
			Project project = new Project(resources);
			project.Name = item.name;
			project.Start = item.start;
			if (item.calendar != null)
			{
				project.Calendar = ReadCalendar(item.calendar);
			}

			if (item.tasks != null)
			{
				foreach (task t in item.tasks)
				{
					ReadTask(project, t);
				}
			}

			if (item.links != null)
			{
				foreach (link l in item.links)
				{
					Task predecessor = project.Tasks.GetById(l.predecessorId);
					Task successor = project.Tasks.GetById(l.successorId);
					successor.Predecessors.Add(new Link((LinkType)l.type, predecessor));
				}
			}
			return project;
		}

		private static void ReadTask(Project project, task item)
		{
			Task task = new Task();
			task.Id = item.id;
			task.Name = item.name;
			task.Notes = item.notes;
			task.Text1 = item.text1;
			task.Text2 = item.text2;
			task.Text3 = item.text3;
			task.IsMilestone = item.isMilestone;
			task.IsCritical = item.isCritical;
			task.Progress = item.progress;
			project.Tasks.Add(task, item.parentId > 0 ? project.Tasks.GetById(item.parentId) : null);

			if (item.parts != null)
			{
				// The finish of each part follows from its start and length on the project calendar.
				foreach (taskPart part in item.parts)
				{
					task.Parts.Add(new TaskPart(part.start, new Length((LengthUnit)item.lengthUnit, part.length)));
				}
			}
			// The start asked for; the links added later push the task to where it was.
			task.BaseStart = item.baseStart;

			if (item.assignments != null)
			{
				foreach (assignment a in item.assignments)
				{
					task.Assignments.Add(new Assignment(project.Resources.GetById(a.resourceId), a.units));
				}
			}

			// Set after the assignments, which would put their estimate in place of the stored values.
			if (item.work != null)
			{
				task.Work = new Work((WorkUnit)item.work.unit, item.work.value);
			}
			if (item.actualWork != null)
			{
				task.ActualWork = new Work((WorkUnit)item.actualWork.unit, item.actualWork.value);
			}
			task.Cost = item.cost;
			task.ActualCost = item.actualCost;
		}

		private static SchedulingCalendar ReadCalendar(workingCalendar item)
		{
			SchedulingCalendar calendar = new SchedulingCalendar();
			calendar.HoursInDay = item.hoursInDay;
			calendar.DaysInWeek = item.daysInWeek;
			calendar.DaysInMonth = item.daysInMonth;
			calendar.DefaultWorkingTime = ReadWorkingTime(item.defaultWorkingTime);
			if (item.daysOfWeek != null)
			{
				foreach (workingDayOfWeek day in item.daysOfWeek)
				{
					calendar.DaysOfWeek[(DayOfWeek)day.dayOfWeek] = ReadWorkingTime(day.shifts);
				}
			}
			if (item.days != null)
			{
				foreach (workingDay day in item.days)
				{
					calendar.Days[day.day] = ReadWorkingTime(day.shifts);
				}
			}
			return calendar;
		}

		private static WorkingTime ReadWorkingTime(shift[] shifts)
		{
			WorkingTime time = new WorkingTime();
			if (shifts != null)
			{
				foreach (shift s in shifts)
				{
					time.Shifts.Add(new Shift(TimeSpan.FromHours(s.hourFrom), TimeSpan.FromHours(s.hourTo)));
				}
			}
			return time;
		}

		#endregion

		#region Writing

		private projectChartDocument WriteFile()
		{
			projectChartDocument file = new projectChartDocument();

			List<resource> resourceItems = new List<resource>();
			foreach (Resource resource in this.resources)
			{
				resource item = new resource();
				item.id = resource.Id;
				item.name = resource.Name;
				item.resourceType = (int)resource.ResourceType;
				item.availableUnits = resource.AvailableUnits;
				item.perUseCost = resource.PerUseCost;
				item.standardRate = new rate();
				item.standardRate.unit = (int)resource.StandardRate.Unit;
				item.standardRate.value = resource.StandardRate.Value;
				resourceItems.Add(item);
			}
			file.resources = resourceItems.ToArray();

			file.project = new project();
			file.project.name = this.project.Name;
			file.project.start = this.project.Start;
			file.project.calendar = WriteCalendar(this.project.Calendar);

			List<task> taskItems = new List<task>();
			List<link> linkItems = new List<link>();
			foreach (Task task in this.project.Tasks)
			{
				taskItems.Add(WriteTask(task));
				foreach (Link link in task.Predecessors)
				{
					link item = new link();
					item.predecessorId = link.Predecessor.Id;
					item.successorId = task.Id;
					item.type = (int)link.Type;
					linkItems.Add(item);
				}
			}
			file.project.tasks = taskItems.ToArray();
			file.project.links = linkItems.ToArray();

			file.nationalSettings = new nationalSettings();
			file.nationalSettings.currencySymbol = this.nationalSettings.CurrencySymbol;
			file.nationalSettings.currencyPositivePattern = this.nationalSettings.CurrencyPositivePattern;

			file.chartSettings = new chartSettings();
			file.chartSettings.themeName = this.chartSettings.ThemeName;
			file.chartSettings.timescaleStartDate = this.chartSettings.TimescaleStartDate;
			file.chartSettings.timescaleZoom = this.chartSettings.TimescaleZoom;

			return file;
		}

		/// <summary>
		/// An empty task is written without parts and with the unit of a new task.
		/// </summary>
		private static task WriteTask(Task task)
		{
			task item = new task();
			item.id = task.Id;
			item.parentId = task.Parent != null ? ((Task)task.Parent).Id : 0;
			item.name = task.Name;
			item.notes = task.Notes;
			item.text1 = task.Text1;
			item.text2 = task.Text2;
			item.text3 = task.Text3;
			item.isMilestone = task.IsMilestone;
			item.isCritical = task.IsCritical;
			item.progress = task.Progress;
			item.cost = task.Cost;
			item.actualCost = task.ActualCost;
			item.baseStart = task.BaseStart;
			item.resourceNames = task.ResourceNames;
			item.work = WriteWork(task.Work);
			item.actualWork = WriteWork(task.ActualWork);
			item.lengthUnit = (int)(task.IsEmpty ? LengthUnit.Day : task.Length.Unit);

			List<taskPart> parts = new List<taskPart>();
			foreach (TaskPart part in task.Parts)
			{
				taskPart partItem = new taskPart();
				partItem.start = part.Start;
				partItem.finish = part.Finish;
				partItem.length = part.Length.Value;
				parts.Add(partItem);
			}
			item.parts = parts.ToArray();

			List<assignment> assignments = new List<assignment>();
			foreach (Assignment a in task.Assignments)
			{
				assignment assignmentItem = new assignment();
				assignmentItem.taskId = task.Id;
				assignmentItem.resourceId = a.Resource.Id;
				assignmentItem.units = a.Units;
				assignments.Add(assignmentItem);
			}
			item.assignments = assignments.ToArray();
			return item;
		}

		private static work WriteWork(Work value)
		{
			work item = new work();
			item.unit = (int)value.Unit;
			item.value = value.Value;
			return item;
		}

		private static workingCalendar WriteCalendar(ISchedulingCalendar calendar)
		{
			workingCalendar item = new workingCalendar();
			item.hoursInDay = calendar.HoursInDay;
			item.daysInWeek = calendar.DaysInWeek;
			item.daysInMonth = calendar.DaysInMonth;
			item.defaultWorkingTime = WriteShifts(calendar.DefaultWorkingTime);

			List<workingDayOfWeek> daysOfWeek = new List<workingDayOfWeek>();
			foreach (KeyValuePair<DayOfWeek, WorkingTime> pair in calendar.DaysOfWeek)
			{
				workingDayOfWeek day = new workingDayOfWeek();
				day.dayOfWeek = (int)pair.Key;
				day.shifts = WriteShifts(pair.Value);
				daysOfWeek.Add(day);
			}
			item.daysOfWeek = daysOfWeek.ToArray();

			List<workingDay> days = new List<workingDay>();
			foreach (KeyValuePair<DateTime, WorkingTime> pair in calendar.Days)
			{
				workingDay day = new workingDay();
				day.day = pair.Key;
				day.shifts = WriteShifts(pair.Value);
				days.Add(day);
			}
			item.days = days.ToArray();
			return item;
		}

		private static shift[] WriteShifts(WorkingTime time)
		{
			List<shift> shifts = new List<shift>();
			foreach (Shift s in time.Shifts)
			{
				shift item = new shift();
				item.hourFrom = s.HourFrom;
				item.hourTo = s.HourTo;
				shifts.Add(item);
			}
			return shifts.ToArray();
		}

		#endregion
	}
}
