/*
 * Searches the projects of an EnvDTE solution. Item lookups match names case-insensitively, either
 * among direct children or through every level below. GetProjects flattens the solution tree with
 * a stack: it goes into solution folders through their items' sub-projects and yields only real
 * projects. GetDependentProjects uses GetProjects to find the projects whose references point back
 * at a given project.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EnvDTE;
using VSLangProj;

namespace Devart.Common.Addin
{
	// Walks Visual Studio's projects (EnvDTE): their items, properties and references.
	public static class ProjectHelper
	{
		/// <summary>
		/// The kind of a project that only groups other projects; GetProjects opens such a project
		/// instead of returning it.
		/// </summary>
		private const string SolutionFolderKind = "{66A26720-8FB5-11D2-AA7E-00C04F688DDE}";

		/// <summary>
		/// Null when the project is not a VSProject or when no reference has the name, compared
		/// case-insensitively.
		/// </summary>
		public static Reference GetDevartLicenseReference(Project project, string assemblyName)
		{
			VSProject vsProject = project.Object as VSProject;
			if (vsProject == null)
				return null;
			foreach (Reference reference in vsProject.References)
				if (string.Equals(reference.Name, assemblyName, StringComparison.OrdinalIgnoreCase))
					return reference;
			return null;
		}

		public static ProjectItem[] GetProjectItems(Project project, string name)
		{
			return GetProjectItems(project, name, false);
		}

		public static ProjectItem[] GetProjectItems(Project project, string name, bool recursive)
		{
			List<ProjectItem> found = new List<ProjectItem>();
			Collect(project.ProjectItems, name, recursive, found);
			return found.ToArray();
		}

		public static ProjectItem[] GetProjectItems(ProjectItem item, string name)
		{
			List<ProjectItem> found = new List<ProjectItem>();
			Collect(item.ProjectItems, name, false, found);
			return found.ToArray();
		}

		/// <summary>
		/// When recursive, a matched item is still searched, so a match nested inside another match
		/// is found too.
		/// </summary>
		private static void Collect(ProjectItems items, string name, bool recursive, List<ProjectItem> found)
		{
			if (items == null)
				return;
			foreach (ProjectItem item in items)
			{
				if (string.Equals(item.Name, name, StringComparison.OrdinalIgnoreCase))
					found.Add(item);
				if (recursive)
					Collect(item.ProjectItems, name, true, found);
			}
		}

		// The value of a property, or null when the project has no such property.
		public static object GetProjectProperty(Properties properties, string name)
		{
			// Only ArgumentException and COMException become null; any other exception reaches the
			// caller.
			try
			{
				return properties == null ? null : properties.Item(name).Value;
			}
			catch (ArgumentException)
			{
				return null;
			}
			catch (System.Runtime.InteropServices.COMException)
			{
				return null;
			}
		}

		// The projects of the solution that reference project.
		public static void GetDependentProjects(Solution solution, Project project, ArrayList dependent)
		{
			// Appends to the caller's list without clearing it. The break adds each project once,
			// even if several of its references match. Projects are compared by UniqueName.
			foreach (Project candidate in GetProjects(solution))
			{
				VSProject vsProject = candidate.Object as VSProject;
				if (vsProject == null || candidate == project)
					continue;
				foreach (Reference reference in vsProject.References)
					if (reference.SourceProject != null && reference.SourceProject.UniqueName == project.UniqueName)
					{
						dependent.Add(candidate);
						break;
					}
			}
		}

		private static IEnumerable<Project> GetProjects(Solution solution)
		{
			// Lazy and depth-first; popping from the stack returns top-level projects in the
			// reverse of the solution's order.
			Stack<Project> pending = new Stack<Project>();
			foreach (Project project in solution.Projects)
				pending.Push(project);
			while (pending.Count > 0)
			{
				Project project = pending.Pop();
				if (project.Kind != SolutionFolderKind)
				{
					yield return project;
					continue;
				}
				foreach (ProjectItem item in project.ProjectItems)
					if (item.SubProject != null)
						pending.Push(item.SubProject);
			}
		}
	}
}
