using System;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using Velrotor.PM.Model;
using Xunit;
using static Velrotor.Tests.Part005Model.SchedulingTests;

namespace Velrotor.Tests.Part005Model
{
	public class ModelTests
	{
		private static Resource AddResource(Project project, ResourceType type, Rate rate, decimal perUseCost)
		{
			Resource resource = new Resource();
			resource.Name = "R";
			resource.ResourceType = type;
			resource.StandardRate = rate;
			resource.PerUseCost = perUseCost;
			project.Resources.Add(resource);
			return resource;
		}

		[Fact]
		public void AssignmentsGiveWorkAndCostFromTheRate()
		{
			Project project = NewProject();
			Resource human = AddResource(project, ResourceType.Human, new Rate(RateUnit.PerHour, 10), 5);
			Task task = AddTask(project, Friday, new Length(2));

			task.Assignments.Add(new Assignment(human, 0.5m));
			Assert.Equal(new Work(8), task.Work);
			Assert.Equal(82.5m, task.Cost);
			Assert.Equal("R[50%]", task.ResourceNames);
			Assert.Same(task, task.Assignments[0].Task);

			// a longer task gives more work; a week is read as 5 working days, not as hours
			task.Length = new Length(LengthUnit.Week, 1);
			Assert.Equal(new Work(20), task.Work);
			Assert.Equal(202.5m, task.Cost);
			Assert.Equal(new Work(20), project.TotalWork);

			human.StandardRate = new Rate(RateUnit.PerDay, 40);
			Assert.Equal(102.5m, task.Cost);

			Assert.Throws<ArgumentException>(() => task.Assignments[0].Units = -1);

			// material is charged by length, also for an absolute length
			Resource material = AddResource(project, ResourceType.Material, new Rate(RateUnit.PerDay, 4), 0);
			Task elapsed = AddTask(project, Friday, new Length(LengthUnit.AbsoluteDay, 3));
			elapsed.Assignments.Add(new Assignment(material, 2));
			Assert.Equal(24m, elapsed.Cost);

			// a task outside a project takes an assignment
			Task single = new Task();
			single.Assignments.Add(new Assignment(human, 1));
			Assert.Single(single.Assignments);
		}

		[Fact]
		public void BinaryCopyPastesIntoTheSameProject()
		{
			Project project = NewProject();
			Resource resource = AddResource(project, ResourceType.Human, new Rate(RateUnit.PerHour, 10), 0);
			Task a = AddTask(project, Friday, new Length(1));
			Task b = AddTask(project, Friday, new Length(2));
			b.Name = "B";
			b.Assignments.Add(new Assignment(resource, 1));
			b.Predecessors.Add(new Link(a));

			MemoryStream stream = new MemoryStream();
			BinaryFormatter formatter = new BinaryFormatter();
			formatter.Serialize(stream, b);
			stream.Position = 0;
			Task copy = (Task)formatter.Deserialize(stream);

			Assert.True(copy.Id <= 0);
			Assert.Empty(copy.Predecessors);
			Assert.Same(copy, copy.Assignments[0].Task);

			project.Tasks.Add(copy);

			Assert.NotEqual(b.Id, copy.Id);
			Assert.Equal("B", copy.Name);
			Assert.Same(resource, copy.Assignments[0].Resource);
			Assert.Equal(b.Length, copy.Length);
			copy.Predecessors.Add(new Link(a));
			Assert.Equal(b.Start, copy.Start);
		}

		[Fact]
		public void LengthAndWorkFormatToTextAndParseBack()
		{
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			CultureInfo uiCulture = Thread.CurrentThread.CurrentUICulture;
			Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
			Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("en-US");
			try
			{
				Length parsed;
				foreach (Length length in new Length[] { new Length(LengthUnit.Week, 2.5m), new Length(LengthUnit.AbsoluteDay, 3) })
				{
					Assert.True(Length.TryParse(length.ToString(), out parsed), length.ToString());
					Assert.Equal(length, parsed);
					Assert.Equal(length.GetHashCode(), parsed.GetHashCode());
					Assert.True(Length.TryParse(length.ToString("#,##0.### l"), out parsed), length.ToString("#,##0.### l"));
					Assert.Equal(length, parsed);
				}

				Work work = new Work(WorkUnit.Day, 3);
				Work parsedWork;
				Assert.True(Work.TryParse(work.ToString(), out parsedWork), work.ToString());
				Assert.Equal(work, parsedWork);
				Assert.Equal(work.GetHashCode(), parsedWork.GetHashCode());
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
				Thread.CurrentThread.CurrentUICulture = uiCulture;
			}
		}

		[Fact]
		public void NegativeLengthAndWorkAreRefused()
		{
			Length length;
			Work work;
			Assert.False(Length.TryParse("-2", out length));
			Assert.False(Work.TryParse("-5", out work));
			Rate rate;
			Assert.False(Rate.TryParse("-5", out rate));

			// the editor hands the refused text on as null, and the task keeps its work
			Task task = AddTask(NewProject(), Friday, new Length(2));
			task.Work = new Work(8);
			task.ActualWork = new Work(4);
			task.Work = work;
			task.ActualWork = work;
			Assert.Equal(new Work(8), task.Work);
			Assert.Equal(new Work(4), task.ActualWork);
		}
	}
}
