/*
 * Copies the service's users into the active project's resource list. Each user becomes a resource
 * named "LastName FirstName". The resource is looked up by that name and added if it is missing.
 * Its e-mail, Text29 and Text30 fields are then set from the user's EMail, Company and UID. The
 * name-to-resource dictionary is built on the first lookup and then reused for the life of the
 * manager instance. Each field write has its own try/catch, so a failing field shows a message box
 * and the remaining fields are still written.
 */
using Microsoft.Office.Interop.MSProject;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Application = Microsoft.Office.Interop.MSProject.Application;

namespace MSProjectCore
{
    class DownloadResourcesManager
    {
        /// <summary>
        /// Stays null until FindInMSPResources first runs, then holds the project's resources as
        /// they were at that moment.
        /// </summary>
        private Dictionary<string, Resource> resourceByNameDictionary = null;

        private Resource FindInMSPResources(Application app, string name)
        {
            // Grouping by Name and taking each group's first resource keeps ToDictionary from
            // throwing on duplicate names. For example, two resources named "Ivanov Ivan" both map
            // to the earlier one.
            if (resourceByNameDictionary == null)
                resourceByNameDictionary =
                    app.ActiveProject.Resources.Cast<Resource>().GroupBy(res => res.Name).ToDictionary(g => g.Key, g => g.FirstOrDefault());

            // A null result tells DownloadResources to add a new resource rather than update one.
            if (!resourceByNameDictionary.ContainsKey(name))
                return null;
            return resourceByNameDictionary[name];
        }

        public void DownloadResources(Application app)
        {
            // добавление ресурссов
            Resource employee;
            string name;

            // Missing.Value fills Add's optional COM argument so its default is used.
            object optional = System.Reflection.Missing.Value;

            var service = ServiceManager.Current.Service;
            // With no service, the method returns before reading or changing the project.
            if (service == null)
                return;

            foreach (var user in service.GetUsers())
            {
                // Tabs are stripped once, so the name looked up is the name added.
                name = string.Format("{0} {1}", user.LastName, user.FirstName).Replace("\t", string.Empty);

                employee = FindInMSPResources(app, name);

                if (employee == null)
                {
                    try
                    {
                        // If Add throws, employee keeps the null from the lookup, which the check
                        // below relies on.
                        employee = app.ActiveProject.Resources.Add(name, optional);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show($"Ошибка валидации имени ресурса {name}");
                    }

                    // A user whose resource could not be added is skipped, so no field writes run
                    // on a null reference.
                    if (employee == null)
                        continue;

                    try
                    {
                        employee.EMailAddress = user.EMail;
                    }
                    catch (Exception)
                    {
                        MessageBox.Show($"Ошибка при добавлении E-Mail адреса ресурса {name}");
                    }

                    try
                    {
                        employee.Text29 = user.Company;
                    }
                    catch (Exception)
                    {
                        MessageBox.Show($"Ошибка при добавлении названия организации ресурса {name}");
                    }

                    try
                    {
                        employee.Text30 = user.UID;
                    }
                    catch (Exception)
                    {
                        MessageBox.Show($"Ошибка при добавлении ID ресурса{name}");
                    }
                }
                else
                {
                    // An existing resource gets the same three fields overwritten, so each run
                    // refreshes them from the service.
                    try
                    {
                        employee.EMailAddress = user.EMail;
                    }
                    catch
                    {
                        MessageBox.Show($"Ошибка при добавлении E-Mail адреса ресурса {name}");
                    }

                    try
                    {
                        employee.Text29 = user.Company;
                    }
                    catch
                    {
                        MessageBox.Show($"Ошибка при добавлении названия организации ресурса {name}");
                    }

                    try
                    {
                        employee.Text30 = user.UID;
                    }
                    catch
                    {
                        MessageBox.Show($"Ошибка при добавлении ID ресурса{name}");
                    }
                }
            }
        }
    }
}
