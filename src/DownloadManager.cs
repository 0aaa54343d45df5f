/*
 * Builds an outline of MS Project tasks in the active project from the projects that the current
 * service returns for a root ID. DownloadProjects loads the projects and dependencies into fields
 * grouped by parent or project ID, and with resources also loads costs and assignments. It then
 * adds each root as an outline-level-1 task and recurses through WriteTree. WriteTree sets the
 * calendar, dates, constraint, resources, mapped fields, milestones and children of each task.
 * Every task written for a project is recorded in WrittenTasks by UID, and WriteDependencies links
 * those tasks once all exist. Rollback deletes the written top-level tasks when a field value
 * cannot be converted or the user declines a failed link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Office.Interop.MSProject;
using MSProjectCore.WebServer;
using Application = Microsoft.Office.Interop.MSProject.Application;
using ArgumentException = System.ArgumentException;
using Exception = System.Exception;
using Task = Microsoft.Office.Interop.MSProject.Task;
using TimeScaleValue = Microsoft.Office.Interop.MSProject.TimeScaleValue;

namespace MSProjectCore
{
	public class DownloadManager
	{
		/// <summary>
		/// Once the user has been asked about one failed link, later failed links in the same run
		/// are skipped without a prompt.
		/// </summary>
		private bool IgnoreDependeciesErrors = false;

		private BasicProject[] slProjects;

		/// <summary>
		/// Holds only projects with a ParentID; roots are found separately, and a project whose
		/// parent is not in the set is never written.
		/// </summary>
		private Dictionary<string, BasicProject[]> slProjectsByParentDictionary;

		private BasicProjectDependency[] slDependencies;

		private BasicProjectResource[] slProjectsAssignments;

		/// <summary>
		/// Filled only when resources are requested; WriteResources reads it only in that case.
		/// </summary>
		private Dictionary<string, BasicProjectResource[]> slProjectsAssignmentsDictionary;

		private BasicProjectCost[] slProjectCosts;

		private Dictionary<string, BasicProjectCost[]> slProjectCostsDictionary;

		/// <summary>
		/// Built on the first lookup and never reset in this class, so a later download on the same
		/// instance reuses it.
		/// </summary>
		private Dictionary<string, Resource> resourceByBasicPersonDictionary;

		/// <summary>
		/// Maps each project UID to the task written for it in the current download; milestones are
		/// not recorded.
		/// </summary>
		private Dictionary<string, Task> WrittenTasks;

		private void WriteDependencies(Application app)
		{
			IgnoreDependeciesErrors = false;
			foreach (var basicProjectDependency in slDependencies)
			{
				var predecessor = FindTaskBySLID(app, basicProjectDependency.Project1ID);
				var successor = FindTaskBySLID(app, basicProjectDependency.Project2ID);

				// The integer division truncates, e.g. a Lag of 1,300,000,000 gives 2.
				int lag = (int)(basicProjectDependency.Lag / 600000000L);

				// A dependency whose end was not written in this download is skipped silently.
				if (predecessor != null && successor != null)
				{
					try
					{
						switch (basicProjectDependency.DependencyType)
						{
							case 1:
								// Each link is added to the successor, from the predecessor;
								// dependency types other than 1 to 4 add no link.
								successor.TaskDependencies.Add(predecessor, PjTaskLinkType.pjStartToStart, lag);
								break;
							case 2:
								successor.TaskDependencies.Add(predecessor, PjTaskLinkType.pjFinishToFinish, lag);
								break;
							case 4:
								successor.TaskDependencies.Add(predecessor, PjTaskLinkType.pjStartToFinish, lag);
								break;
							case 3:
								successor.TaskDependencies.Add(predecessor, PjTaskLinkType.pjFinishToStart, lag);
								break;
						}
					}
					catch (Exception)
					{
						if (!IgnoreDependeciesErrors)
						{
							var dialogResult = MessageBox.Show(
								string.Format(
									"MS Project не позволяет создать зависимость\n между проектами \n{0} и {1}.\n Продолжить без создания зависимости?",
									predecessor.Name, successor.Name),
								$"{IntegrationManager.Version} Ошибка при создании зависимости", MessageBoxButtons.YesNo,
								MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
							// Set before the answer is checked, so answering Yes also suppresses
							// prompts for every later failure.
							IgnoreDependeciesErrors = true;
							if (dialogResult != DialogResult.Yes)
							{
								// Answering No deletes the tasks this download wrote and stops
								// creating links.
								Rollback(app, WrittenTasks.Values);
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns null for any UID not written in this download.
		/// </summary>
		private Task FindTaskBySLID(Application app, string uid)
		{
			if (!WrittenTasks.ContainsKey(uid))
				return null;
			return WrittenTasks[uid];
		}

		/// <summary>
		/// Deletes every top-level task that was written in this download, together with its
		/// outline children.
		/// </summary>
		private void Rollback(Application app, IEnumerable<Task> writtenTasks)
		{
			var comparer = new TaskEqualityComparer();
			// A copy is walked from the end, so deleting a tree touches no task still to be visited.
			foreach (Task item in app.ActiveProject.Tasks.Cast<Task>().Reverse().ToList())
			{
				if (item != null)
				{
					// Only level-1 tasks are matched, so rows deeper in the outline are not
					// matched here.
					if (item.OutlineLevel == 1 && writtenTasks.Contains(item, comparer))
					{
						item.Delete();
					}
				}
			}
		}

		public void DownloadProjects(Application app, string rootID, bool withResources, BasicDirectoryFieldAssociation[] projectsFieldsAssociations, BasicDirectoryFieldAssociation[] directoriesFieldsAssociations)
		{
			// Passing Type.Missing as the position argument to Tasks.Add appends the task at the
			// end of the list.
			object missing = Type.Missing;
			WrittenTasks = new Dictionary<string, Task>();
			var instance = ServiceManager.Current.Service;
			// Without a service nothing is written and no message is shown.
			if (instance == null)
			{
				return;
			}
			slProjects = instance.GetProjects(rootID, projectsFieldsAssociations, directoriesFieldsAssociations);
			// Children keep their order in slProjects, which fixes the order in which they are
			// written under their parent.
			slProjectsByParentDictionary = (from slp in slProjects.Where(slp => slp.ParentID != null)
											group slp by slp.ParentID).ToDictionary(g => g.Key, g => g.ToArray());
			slDependencies = instance.GetProjectsDependencies(rootID);
			if (withResources)
			{
				var drm = new DownloadResourcesManager();
				// Resources are brought into the project before any task is written, so
				// assignments can find them.
				drm.DownloadResources(app);
				slProjectCosts = instance.GetProjectCostsWithChilds(rootID);
				slProjectCostsDictionary = (from slpc in slProjectCosts
											group slpc by slpc.BasicProjectID).ToDictionary(g => g.Key, g => g.ToArray());
				slProjectsAssignments = instance.GetProjectResourcesByRoot(rootID);
				slProjectsAssignmentsDictionary =
					(from slpa in slProjectsAssignments
					 group slpa by slpa.BasicProjectID).ToDictionary(g => g.Key, g => g.ToArray());
			}
			var rootProjects = slProjects.Where(p => p.ParentID == null).ToList();
			foreach (var rootProject in rootProjects)
			{
				try
				{
					var task = app.ActiveProject.Tasks.Add(rootProject.Name, missing);
					// The task is recorded before WriteTree runs, so a failure inside the subtree
					// still includes it in a rollback.
					WrittenTasks.Add(rootProject.UID, task);
					task.OutlineLevel = 1;
					WriteTree(rootProject, task, app, withResources, projectsFieldsAssociations, directoriesFieldsAssociations);
				}
				catch (FieldValueExportException ex)
				{
					// A conversion failure aborts the whole download: tasks from earlier roots are
					// deleted too, and no dependencies are written.
					Rollback(app, WrittenTasks.Select(t => t.Value));
					MessageBox.Show(ex.Message);
					return;
				}
				catch (Exception)
				{
					// Any other failure, including a duplicate UID in WrittenTasks, only shows a
					// message; the partly written task stays and the next root is processed.
					MessageBox.Show($"Ошибка при валидации имени проекта {rootProject.Name}", $"{IntegrationManager.Version} Ошибка загрузки");
				}
			}
			// Links are made last, so both ends of each dependency already exist.
			WriteDependencies(app);
		}

		/// <summary>
		/// Lets the AccessViolationException handler around Manual actually catch that exception.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		private void WriteTree(BasicProject project, Task task, Application app, bool withResources, IBasicFieldAssociation[] projectsFieldsAssociations, IBasicFieldAssociation[] directoriesFieldsAssociations)
		{
			var missing = Type.Missing;
			try
			{
				// An empty calendar ID clears the task calendar; a named calendar is used only if
				// a base calendar has exactly that name.
				if (project.CalendarId != Guid.Empty)
				{
					if (HasCalendar(app, project.CalendarName))
					{
						task.Calendar = project.CalendarName;
						if (withResources)
						{
							task.IgnoreResourceCalendar = true;
						}
					}
					else
					{
						MessageBox.Show(
							$"Календарь {project.CalendarName} для проекта {project.Name} не найден",
							$"{IntegrationManager.Version} Ошибка загрузки");
					}

				}
				else
				{
					task.Calendar = null;
				}
			}
			catch
			{
				MessageBox.Show(
					$"Ошибка при записи аттрибута Calendar для проекта {project.Name}",
					$"{IntegrationManager.Version} Ошибка загрузки");
			}
			try
			{
				// Start is written first; then either Finish or Duration sets the end.
				task.Start = project.StartDate;
			}
			catch
			{
				MessageBox.Show(
					$"Ошибка при записи даты начала проекта {project.Name}", $"{IntegrationManager.Version} Ошибка загрузки");
			}
			// DateTime.MinValue marks a missing end date, in which case Duration is written
			// instead.
			if (project.EndDate != DateTime.MinValue)
			{
				try
				{
					task.Finish = project.EndDate;
				}
				catch
				{
					MessageBox.Show(
						$"Ошибка при записи даты окончания проекта {project.Name}",
						$"{IntegrationManager.Version} Ошибка загрузки");
				}
			}
			else
			{
				try
				{
					task.Duration = project.Duration;
				}
				catch
				{
					MessageBox.Show(
						$"Ошибка при записи даты окончания проекта {project.Name}",
						$"{IntegrationManager.Version} Ошибка загрузки");
				}
			}
			try
			{
				task.PercentComplete = project.Persent;
			}
			catch
			{
				MessageBox.Show($"Ошибка при записи аттрибута Constraint для проекта {project.Name}",
					$"{IntegrationManager.Version} Ошибка загрузки");
			}
			// Not guarded by try, so a failure here reaches the general handler in
			// DownloadProjects. A null Constraint gives ASAP and no date.
			task.ConstraintType= DefineConstraint(project);
			#region DATE_CONSTRAINT
			// Start-type constraints take the start date; any other non-null constraint takes
			// ConstraintEndDate.
			if (project.Constraint == ConstraintType.MustStartOn ||
				project.Constraint == ConstraintType.StartNoEarlerThan ||
				project.Constraint == ConstraintType.StartNoLaterThan)
				task.ConstraintDate = project.ConstraintStartDate;
			else if (project.Constraint != null)
				task.ConstraintDate = project.ConstraintEndDate;
			#endregion
			// Runs after the dates, so the duration WriteResources saves and restores is the one
			// just written.
			if (withResources)
			{
				WriteResources(app, task, project);
			}
			try
			{
				// The UID goes into Text30, the same field FindMSPResource matches on resources.
				task.Text30 = project.UID;
			}
			catch
			{
				MessageBox.Show(
					$"Ошибка при записи ID проекта {project.Name}", $"{IntegrationManager.Version} Ошибка загрузки");
			}
			try
			{
				task.Manual = project.Manual;
			}
			catch (AccessViolationException)
			{ }


			// A FieldValueExportException from either call propagates up through the recursion to
			// DownloadProjects.
			FillProjectFieldsValues(project, task, projectsFieldsAssociations, app);
			FillDirectoriesFieldsValues(project, task, directoriesFieldsAssociations, app);

			task.Priority = 0;

			// Milestones are appended before this task's children are written, one outline level
			// deeper than the task.
			WriteMilestones(app, project, task.OutlineLevel);

			if (slProjectsByParentDictionary.ContainsKey(project.UID))
			{
				foreach (var childProject in slProjectsByParentDictionary[project.UID])
				{
					var childTask = task.OutlineChildren.Add(childProject.Name, missing);
					WrittenTasks.Add(childProject.UID, childTask);
					// Recursion is depth-first, with each child placed one outline level below its
					// parent.
					childTask.OutlineLevel = (short)(task.OutlineLevel + 1);
					WriteTree(childProject, childTask, app, withResources, projectsFieldsAssociations, directoriesFieldsAssociations);
				}
			}
		}

		private void FillDirectoriesFieldsValues(BasicProject project, Task task, IBasicFieldAssociation[] directoriesFieldsAssociations, Application app)
		{
			if (project.DirectoryFieldsValues.Any())
			{
				foreach (var recordValue in project.DirectoryFieldsValues)
				{
					// The first association with the same FieldId gives the target field; values
					// without a mapping or with a blank value are skipped.
					int? MSProjectFieldId = directoriesFieldsAssociations.FirstOrDefault(fa => fa.FieldId == recordValue.Id)?.MSProjectFieldId;
					if (MSProjectFieldId.HasValue)
						try
						{
							if (!String.IsNullOrWhiteSpace(recordValue.Value))
								task.SetField((PjField)MSProjectFieldId.Value, recordValue.Value);
						}
						catch (Exception ex)
						{
							string fieldName = app.FieldConstantToFieldName((PjField)MSProjectFieldId.Value);
							// Any SetField failure becomes a FieldValueExportException naming the
							// MS Project field, which rolls back the whole download.
							throw new FieldValueExportException($"Проект \"{project.Name}\". Значение колонки \"{fieldName}\" не может быть преобразовано", ex);
						}
				}
			}
		}

		private void FillProjectFieldsValues(BasicProject project, Task task, IBasicFieldAssociation[] projectsFieldsAssociations, Application app)
		{
			if (project.ObjectDirectoryFieldsValues.Any())
			{
				foreach (var recordValue in project.ObjectDirectoryFieldsValues)
				{
					// Same matching as the directory values, using the project field associations.
					int? MSProjectFieldId = projectsFieldsAssociations.FirstOrDefault(fa => fa.FieldId == recordValue.Id)?.MSProjectFieldId;
					if (MSProjectFieldId.HasValue)
						try
						{
							if (!String.IsNullOrWhiteSpace(recordValue.Value))
								task.SetField((PjField)MSProjectFieldId.Value, recordValue.Value);
						}
						catch (Exception ex)
						{
							string fieldName = app.FieldConstantToFieldName((PjField)MSProjectFieldId.Value);
							throw new FieldValueExportException($"Проект \"{project.Name}\". Значение колонки \"{fieldName}\" не может быть преобразовано", ex);
						}
				}
			}
		}

		private static bool HasCalendar(Application app, string calendarName)
		{
			// Compares names exactly against the active project's base calendars.
			foreach (Calendar baseCalendar in app.ActiveProject.BaseCalendars)
			{
				if (baseCalendar.Name == calendarName)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns the MS Project constraint code; null or unlisted values give ASAP.
		/// </summary>
		private static int DefineConstraint(BasicProject basicProject)
		{
			switch(basicProject.Constraint)
			{
				case ConstraintType.FinishNoEarlerThan:
					return (int)PjConstraintType.pjFNET;
				case ConstraintType.FinishNoLaterThan:
					return (int)PjConstraintType.pjFNLT;
				case ConstraintType.MustFinishOn:
					return (int)PjConstraintType.pjMFO;
				case ConstraintType.MustStartOn:
					return (int)PjConstraintType.pjMSO;
				case ConstraintType.StartNoEarlerThan:
					return (int)PjConstraintType.pjSNET;
				case ConstraintType.StartNoLaterThan:
					return (int)PjConstraintType.pjSNLT;
				default:
					return (int)PjConstraintType.pjASAP;
			}
		}

		private void WriteResources(Application app, Task task, BasicProject project)
		{
			// Saved so that adding assignments does not leave the task with a different duration;
			// it is restored below.
			int duration = (int)task.Duration;
			if (slProjectsAssignmentsDictionary.ContainsKey(project.UID))
			{
				foreach (var assignment in slProjectsAssignmentsDictionary[project.UID])
				{
					Resource resource = FindMSPResource(app, assignment.BasicPersonID);
					if (resource != null)
						try
						{
							// Units are given in percent, e.g. 50 becomes 0.5.
							task.Assignments.Add(task.ID, resource.ID, assignment.Units / 100d);
						}
						catch (Exception)
						{
							MessageBox.Show(
								string.Format("Ошибка при валидации при назначении ресурса {0}\n проекту {1}", resource.Name,
									task.Name), $"{IntegrationManager.Version} Ошибка загрузки");
						}
				}
			}
			task.Duration = duration;
			// The delegated person takes precedence over the responsible person.
			var responsiblePersonId = project.DelegatedResponsiblePersonId ?? project.ResponsiblePersonId;
			// Daily work is written only if this project has costs for that person.
			if (slProjectCostsDictionary.ContainsKey(project.UID) && slProjectCostsDictionary[project.UID].Any(q => q.BasicPersonID == responsiblePersonId))
			{
				// Up to three passes; a pass is repeated only when a COMException occurred in it.
				for (int attempt = 0; attempt < 3; attempt++)
				{
					TimeScaleValues tsvs = task.TimeScaleData(task.Start, task.Finish, PjTaskTimescaledData.pjTaskTimescaledWork, PjTimescaleUnit.pjTimescaleDays);
					// Daily work entries whose Value is empty are left out.
					var timeScaleValues = tsvs.Cast<TimeScaleValue>().Where(tsv => !string.IsNullOrEmpty(tsv.Value.ToString())).ToArray();
					var hadCOMException = false;
					for (int i = 0, l = timeScaleValues.Count(); i < l; i++)
					{
						try
						{
							// Costs are matched by calendar date only, ignoring time of day.
							var tsvsdt = (DateTime)timeScaleValues[i].StartDate;
							var bpc = slProjectCostsDictionary[project.UID].FirstOrDefault(q => q.BasicPersonID == responsiblePersonId && q.Date.Date == tsvsdt.Date);
							// Days with no cost or a zero cost keep their existing value.
							if (bpc == null || bpc.Value == 0)
							{
								continue;
							}

							// The cost is multiplied by 60, e.g. 8 becomes 480.
							timeScaleValues[i].Value = bpc.Value * 60;
						}
						catch (COMException)
						{
							// The pass goes on with the next day, and the whole pass is repeated.
							hadCOMException = true;
							continue;
						}
						finally
						{
							// Runs after every day, including skipped days and days that failed.
							GC.Collect();
							GC.WaitForPendingFinalizers();
						}
					}
					// A COM timescale collection is released before any retry reads fresh data
					// from a new call.
					if (Marshal.IsComObject(tsvs))
						Marshal.FinalReleaseComObject(tsvs);
					tsvs = null;
					GC.Collect();
					GC.WaitForPendingFinalizers();
					if (!hadCOMException)
					{
						break;
					}
				}
			}
		}

		private Resource FindMSPResource(Application app, string basicPersonID)
		{
			if (resourceByBasicPersonDictionary == null)
			{
				// Resources with an empty Text30 are left out; when several share a Text30, the
				// first one is kept.
				resourceByBasicPersonDictionary =
				(from res in app.ActiveProject.Resources.Cast<Resource>()
				 where !string.IsNullOrEmpty(res.Text30)
				 group res by res.Text30).ToDictionary(g => g.Key, g => g.FirstOrDefault());
			}
			if (!resourceByBasicPersonDictionary.ContainsKey(basicPersonID))
				return null;
			return resourceByBasicPersonDictionary[basicPersonID];
		}

		/// <summary>
		/// Adds a start milestone when every child starts strictly after the project start, and a
		/// finish milestone when every child has an end date strictly before the project end. For a
		/// start on day 1 and children starting on days 3 and 5, only the start milestone check
		/// passes.
		/// </summary>
		private void WriteMilestones(Application app, BasicProject project, short level)
		{
			bool hasChilds = false;
			bool isLess = true;
			bool isMore = true;
			var missing = Type.Missing;
			var ps = project.StartDate;
			var pe = project.EndDate;
			foreach (var p in slProjects)
			{
				if (p.ParentID == project.UID)
				{
					hasChilds = true;
					if (ps >= p.StartDate)
						isLess = false;
					// A child without an end date rules out the finish milestone.
					if (pe <= p.EndDate || p.EndDate == DateTime.MinValue)
						isMore = false;
				}
				// Scanning stops once both milestones are ruled out.
				if (!isMore && !isLess)
					break;
			}
			if (hasChilds & isLess)
			{
				var startMilestone = app.ActiveProject.Tasks.Add("Утвержденный Cтарт", missing);
				startMilestone.OutlineLevel = (short)(level + 1);
				// The start date goes through the application's DateFormat, which takes its
				// default format here.
				startMilestone.Start = app.DateFormat(ps, missing);
				startMilestone.Duration = 0;
			}
			if (hasChilds & isMore && project.EndDate != DateTime.MinValue)
			{
				var finishMilestone = app.ActiveProject.Tasks.Add("Утвержденный Финиш", missing);
				finishMilestone.OutlineLevel = (short)(level + 1);
				finishMilestone.Finish = app.DateFormat(pe, missing);
				finishMilestone.Duration = 0;
			}
		}


		/// <summary>
		/// A separate type lets DownloadProjects abort and roll back on conversion failures, while
		/// other errors only show a message.
		/// </summary>
		private class FieldValueExportException : Exception
		{
			public FieldValueExportException(string message, Exception innerException) : base(message, innerException)
			{ }
		}

	}
}
