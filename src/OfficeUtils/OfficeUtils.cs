/*
 * Wraps Microsoft Project interop to open a file and to collect, from the project's first task
 * table, the columns whose field-enum name contains Text, Number, Flag or Date and ends in a
 * digit. Titles for those columns fall back to the field's name when unset.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.MSProject;
using Application = Microsoft.Office.Interop.MSProject.Application;
using Table = Microsoft.Office.Interop.MSProject.Table;

namespace OfficeUtils
{
    public static class OfficeUtils
    {
        public static void Open(Application app)
        {
            // Missing.Value leaves each optional argument at its default; only the pool argument
            // is set, so opening a file that shares a resource pool prompts the user.
            app.FileOpen(Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                Missing.Value, PjPoolOpen.pjPromptPool, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
        }

        public static List<TableField> GetAvailableFields(this Application app)
        {
            var proj = app.ActiveProject;
            Table activeTable = null;
            var tableFields = new List<TableField>();
            try
            {
                // Only the first table from the enumeration is used; any failure is logged and
                // leaves activeTable null, giving an empty list.
                var oEnum = proj.TaskTables.GetEnumerator();
                oEnum.Reset();
                if (oEnum.MoveNext())
                {
                    activeTable = (Table) oEnum.Current;
                }
            }
            catch (Exception)
            {
                MSProjectCore.LogManager.Write("Error getting current table", "SendWizard.StartMaster()");
            }
            if (activeTable != null)
            {
                // TableFields is a 1-based COM collection, so i runs from 1 through Count
                // inclusive.
                for (var i = 1; i <= activeTable.TableFields.Count; i++)
                {
                    var field = activeTable.TableFields[i];
                    if (IsFieldAvailable(field.Field))
                    {
                        tableFields.Add(field);
                    }
                }
            }

            return tableFields;
        }

        public static string GetFieldTitle(this Application app,TableField field)
        {
            // When Title is null, the name derived from the field constant is shown instead.
            return field.Title ?? app.FieldConstantToFieldName(field.Field);
        }

        private static bool IsFieldAvailable(PjField tableField)
        {
            // Example: "pjTaskText5" contains "Text" and ends in a digit, so it matches;
            // "pjTaskText" has no trailing digit and is rejected.
            var nonFixedFieldPattern = new Regex(@"([A-Za-z])\w+\d");
            var fieldName = tableField.ToString();
            if (fieldName.Contains("Text") || fieldName.Contains("Number") || fieldName.Contains("Flag") ||
                fieldName.Contains("Date"))
            {
                // Text29 and Text30 pass the pattern but are always excluded here.
                if (nonFixedFieldPattern.IsMatch(fieldName) && fieldName != "pjTaskText29" && fieldName != "pjTaskText30")
                {
                    return true;
                }
            }
            return false;
        }
    }
}
