/*
 * Clears dangling references at design time. RegisterEvent creates a monitor and subscribes it to
 * ComponentRemoving. When a component is being removed, every other component of the watched type
 * in the same container has each listed property that points at the removed component set to null,
 * with change notifications around the write.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;

namespace Devart.Common.Design
{
	// Keeps the reference properties of the components of one type clear of components removed from the designer.
	public sealed class ComponentEventMonitor
	{
		private readonly IComponentChangeService changeService;
		private readonly Type componentType;
		private readonly PropertyInfo[] properties;

		private ComponentEventMonitor(IComponentChangeService changeService, Type componentType, PropertyInfo[] properties)
		{
			this.changeService = changeService;
			this.componentType = componentType;
			this.properties = properties;
		}

		// inherited: also the components of types derived from componentType.
		public static ComponentEventMonitor RegisterEvent(IComponentChangeService changeService, Type componentType, bool inherited, PropertyInfo[] properties)
		{
			ComponentEventMonitor monitor = new ComponentEventMonitor(changeService, componentType, properties);
			// With no change service nothing is subscribed, and the monitor does nothing.
			if (changeService != null)
				changeService.ComponentRemoving += (sender, e) => monitor.OnComponentRemoving(e.Component, inherited);
			return monitor;
		}

		private void OnComponentRemoving(IComponent removed, bool inherited)
		{
			if (removed.Site == null || removed.Site.Container == null)
				return;
			foreach (IComponent component in removed.Site.Container.Components)
			{
				if (component == removed || !(inherited ? componentType.IsInstanceOfType(component) : component.GetType() == componentType))
					continue;
				foreach (PropertyInfo property in properties)
					if (property != null && property.GetValue(component, null) == removed)
					{
						PropertyDescriptor descriptor = TypeDescriptor.GetProperties(component)[property.Name];
						// The changing and changed notifications let the designer record the write
						// for undo and serialization.
						changeService.OnComponentChanging(component, descriptor);
						property.SetValue(component, null, null);
						changeService.OnComponentChanged(component, descriptor, removed, null);
					}
			}
		}
	}
}
