using System;
using Velrotor.PM.Controls.GanttChart;
using Velrotor.PM.Model;
using Velrotor.PM.Model.Time;
using Xunit;

namespace Velrotor.Tests.Part005Model
{
	public class SchedulingTests
	{
		// 1 March 2024 is a Friday.
		internal static readonly DateTime Friday = new DateTime(2024, 3, 1);

		internal static DateTime Day(int day, int hour)
		{
			return new DateTime(2024, 3, day, hour, 0, 0);
		}

		internal static Project NewProject()
		{
			Project project = new Project(new ResourceList());
			project.Start = Friday;
			return project;
		}

		/// <summary>
		/// As the file loader does it: the task goes into the project, then gets its part.
		/// </summary>
		internal static Task AddTask(Project project, DateTime start, Length length)
		{
			Task task = new Task();
			project.Tasks.Add(task);
			task.Parts.Add(new TaskPart(start, length));
			return task;
		}

		[Fact]
		public void ThreeDayTaskStartingFridayEndsTuesdayEvening()
		{
			Project project = NewProject();
			Task task = AddTask(project, Friday, new Length(3));

			Assert.Equal(Day(1, 8), task.Start);
			Assert.Equal(Day(5, 17), task.Finish);
			Assert.Equal(new Length(3), task.Length);
			Assert.Equal(Day(5, 17), project.Finish);
			Assert.Equal(Day(1, 8), ((ITaskShape)task).Start);
		}

		[Fact]
		public void LinksMoveTheSuccessorAndFollowLengthAndTypeChanges()
		{
			Project project = NewProject();
			Task a = AddTask(project, Friday, new Length(3));
			Task b = AddTask(project, new DateTime(2024, 2, 29), new Length(1));
			Link link = new Link(LinkType.FinishToStart, a);

			b.Predecessors.Add(link);
			Assert.Equal(Day(6, 8), b.Start);
			Assert.Same(link, a.Successors[0]);
			Assert.Same(link, ((ITaskShapeList)project.Tasks).Links[0]);

			a.Length = new Length(2);
			Assert.Equal(Day(5, 8), b.Start);

			link.Type = LinkType.StartToStart;
			Assert.Equal(Day(1, 8), b.Start);

			link.Type = LinkType.FinishToFinish;
			Assert.Equal(Day(4, 17), b.Finish);
			Assert.Equal(Day(4, 8), b.Start);

			// a cycle ends instead of recursing
			a.Predecessors.Add(new Link(b));
			a.Length = new Length(4);
			Assert.Equal(a.Finish, b.Finish);
		}

		[Fact]
		public void RemovingALinkedTaskRemovesItsLinks()
		{
			Project project = NewProject();
			Task a = AddTask(project, Friday, new Length(1));
			Task b = AddTask(project, Friday, new Length(1));
			Task c = AddTask(project, Friday, new Length(1));
			b.Predecessors.Add(new Link(a));
			c.Predecessors.Add(new Link(b));
			Assert.Equal(Day(5, 8), c.Start);

			project.Tasks.Remove(b);

			Assert.Empty(a.Successors);
			Assert.Empty(c.Predecessors);
			Assert.Empty(b.Predecessors);
			Assert.Empty(((ITaskShapeList)project.Tasks).Links);
			Assert.Equal(Day(1, 8), c.Start);
		}

		[Fact]
		public void IndentMakesASummary()
		{
			Project project = NewProject();
			Task a = AddTask(project, Friday, new Length(1));
			Task b = AddTask(project, Friday, new Length(1));
			Assert.Equal(GanttTaskCategory.Normal, a.Category);

			project.Tasks.Indent(b);

			Assert.Same(a, b.Parent);
			Assert.Equal(GanttTaskCategory.Summary, a.Category & GanttTaskCategory.Summary);
			Assert.False(a.IsNormal);
			Assert.Equal(GanttTaskDrag.None, a.AllowedDrag & (GanttTaskDrag.Move | GanttTaskDrag.Resize));
			Assert.True(b.IsNormal);
		}

		[Fact]
		public void SummarySpansItsSubtasksAndMovesItsSuccessors()
		{
			Project project = NewProject();
			Task parent = AddTask(project, Day(4, 8), new Length(1));
			Task child = AddTask(project, Day(4, 8), new Length(2));
			Task successor = AddTask(project, Day(4, 8), new Length(1));
			successor.Predecessors.Add(new Link(parent));
			Assert.Equal(Day(5, 8), successor.Start);

			project.Tasks.Indent(child);
			Assert.Equal(Day(5, 17), parent.Finish);
			Assert.Equal(new Length(2), parent.Length);
			Assert.Equal(Day(6, 8), successor.Start);

			child.Length = new Length(3);
			Assert.Equal(Day(6, 17), parent.Finish);
			Assert.Equal(Day(7, 8), successor.Start);
			Assert.Equal(Day(7, 17), project.Finish);

			project.Tasks.Outdent(child);
			Assert.Equal(Day(4, 17), parent.Finish);
			Assert.Equal(Day(5, 8), successor.Start);
		}

		[Fact]
		public void ProjectMoveShiftsEveryTaskByWorkingDays()
		{
			Project project = NewProject();
			Task a = AddTask(project, Friday, new Length(1));
			Task b = AddTask(project, Day(4, 8), new Length(LengthUnit.Hour, 4));
			Task c = AddTask(project, Day(4, 8), new Length(LengthUnit.AbsoluteDay, 1));

			project.Move(Day(4, 0));
			Assert.Equal(Day(4, 8), a.Start);
			Assert.Equal(Day(5, 8), b.Start);
			Assert.True(c.Start > Day(4, 8));

			project.Move(Friday);
			Assert.Equal(Day(1, 8), a.Start);
			Assert.Equal(Day(4, 8), b.Start);
			Assert.Equal(Day(4, 8), c.Start);
		}

		[Fact]
		public void SplitTaskKeepsItsGapWhenMoved()
		{
			Project project = NewProject();
			Task task = AddTask(project, Day(4, 8), new Length(1));
			task.Parts.Add(new TaskPart(Day(6, 8), new Length(1)));
			Assert.Equal(new Length(1), task.Parts[0].SplitAfter);

			task.Start = Day(7, 8);
			Assert.Equal(Day(7, 17), task.Parts[0].Finish);
			Assert.Equal(Day(11, 8), task.Parts[1].Start);
			Assert.Equal(new Length(2), task.Length);

			// a part dropped on a Monday morning starts there, not on the Friday evening before
			task.Parts[1].Move(Day(18, 8));
			Assert.Equal(Day(18, 8), task.Parts[1].Start);
			Assert.Equal(Day(7, 8), task.Start);
			Assert.Equal(new Length(6), task.Parts[0].SplitAfter);
		}

		[Fact]
		public void HoursBetweenAreNegativeBackwards()
		{
			SchedulingCalendar calendar = SchedulingCalendar.DefaultCalendar;

			Assert.Equal(24, calendar.GetHoursBetween(Day(1, 8), Day(5, 17)));
			Assert.Equal(-24, calendar.GetHoursBetween(Day(5, 17), Day(1, 8)));
			Assert.Equal(Day(1, 8), calendar.AddHours(Day(5, 17), -24));
			Assert.Equal(new Length(-3), calendar.GetLength(Day(5, 17), Day(1, 8), LengthUnit.Day));
		}

		[Fact]
		public void WorkingTimeCountsFromStartEndsAtMidnightAndClones()
		{
			WorkingTime time = WorkingTime.DefaultWorkingTime;
			Assert.Equal(new TimeSpan(11, 0, 0), time.AddHours(new TimeSpan(14, 0, 0), -2));
			Assert.Throws<ArgumentException>(() => time.AddHours(new TimeSpan(17, 0, 0), -9));

			time.Shifts.Add(new Shift(new TimeSpan(18, 0, 0), new TimeSpan(24, 0, 0)));
			Assert.Equal(new TimeSpan(24, 0, 0), time.AddHours(new TimeSpan(17, 0, 0), 6));

			// a shift reversed through its setter is copied as it stands
			time.Shifts[0].TimeTo = new TimeSpan(7, 0, 0);
			Assert.Equal(new TimeSpan(7, 0, 0), ((WorkingTime)time.Clone()).Shifts[0].TimeTo);
		}

		[Fact]
		public void CalendarWithNonworkingWeekdayAndExceptionSchedulesAroundBoth()
		{
			Project project = NewProject();
			Task task = AddTask(project, Friday, new Length(3));

			SchedulingCalendar calendar = project.Calendar.Clone() as SchedulingCalendar;
			calendar.DaysOfWeek[DayOfWeek.Monday] = new WorkingTime();
			calendar.Days.Add(new DateTime(2024, 3, 5), new WorkingTime());
			Assert.Equal(8, project.Calendar.GetHoursBetween(Day(4, 0), Day(5, 0)));

			project.Calendar = calendar;

			Assert.Equal(Day(7, 17), task.Finish);
			Assert.Equal(Day(6, 8), calendar.GetNearestWorkingTime(Day(4, 10), false));
			Assert.Equal(Day(1, 17), calendar.GetNearestWorkingTime(Day(5, 10), true));
		}

		[Fact]
		public void CalendarUnitsFloorAndInvert()
		{
			SchedulingCalendar calendar = SchedulingCalendar.DefaultCalendar;
			calendar.FirstDayOfWeek = DayOfWeek.Monday;

			DateTime date = calendar.AddTime(new DateTime(2024, 1, 31), TimeUnit.Month, 1.5);
			Assert.Equal(new DateTime(2024, 3, 15, 12, 0, 0), date);
			Assert.Equal(1.5, calendar.GetTimeBetween(new DateTime(2024, 1, 31), date, TimeUnit.Month));
			Assert.Equal(-0.5, calendar.GetTimeBetween(date, calendar.AddMonths(date, -0.5), TimeUnit.Month), 10);

			Assert.Equal(Day(4, 0), calendar.GetStart(Day(6, 10), TimeUnit.Week));
			Assert.True(calendar.IsStart(Day(4, 0), TimeUnit.Week));
			Assert.Equal(new DateTime(2024, 3, 1, 10, 30, 0), calendar.GetStart(new DateTime(2024, 3, 1, 10, 40, 0), TimeUnit.Minute, 15));
			Assert.Equal(new DateTime(2024, 5, 1), calendar.GetStart(new DateTime(2024, 6, 20), TimeUnit.Month, 2));
			Assert.Equal(new DateTime(2024, 7, 1), calendar.GetStart(new DateTime(2024, 8, 20), TimeUnit.Quarter));
			Assert.Equal(new DateTime(2020, 1, 1), calendar.GetStart(Friday, TimeUnit.Year, 5));
			Assert.Equal(1, calendar.GetIso8601WeekOfYear(new DateTime(2024, 12, 30)));
			Assert.Equal(53, calendar.GetIso8601WeekOfYear(new DateTime(2021, 1, 3)));
		}

		[Fact]
		public void CalendarWithoutWorkingTimeDoesNotLoop()
		{
			SchedulingCalendar calendar = new SchedulingCalendar();
			calendar.HoursInDay = 8;

			Assert.Equal(Day(1, 8), calendar.AddHours(Day(1, 8), 8));
			Assert.Equal(Day(1, 8), calendar.GetNearestWorkingTime(Day(1, 8), false));
		}
	}
}
