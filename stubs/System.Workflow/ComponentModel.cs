// Stand-in for Windows Workflow Foundation 3, System.Workflow.ComponentModel: activities, their dependency properties
// and bindings, as far as the activity libraries (019, 020, 021) and WorkflowHost use them.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reflection;

namespace System.Workflow.ComponentModel
{
	/// <summary>
	/// A property whose value is kept by the <see cref="DependencyObject" /> it is read from.
	/// </summary>
	public sealed class DependencyProperty
	{
		private readonly string name;
		private readonly Type propertyType;
		private readonly Type ownerType;
		private readonly object defaultValue;

		private DependencyProperty(string name, Type propertyType, Type ownerType)
		{
			this.name = name;
			this.propertyType = propertyType;
			this.ownerType = ownerType;
			// unset values read as the type's default; an enum's is its first value
			if (propertyType.IsEnum && Enum.GetValues(propertyType).Length > 0)
			{
				this.defaultValue = Enum.GetValues(propertyType).GetValue(0);
			}
			else if (propertyType.IsValueType)
			{
				this.defaultValue = Activator.CreateInstance(propertyType);
			}
		}

		/// <summary>
		/// Registers a property named <paramref name="name" /> of type <paramref name="propertyType" /> on <paramref name="ownerType" />.
		/// </summary>
		public static DependencyProperty Register(string name, Type propertyType, Type ownerType)
		{
			return new DependencyProperty(name, propertyType, ownerType);
		}

		/// <summary>The name of the property.</summary>
		public string Name
		{
			get { return name; }
		}

		/// <summary>The type of the property.</summary>
		public Type PropertyType
		{
			get { return propertyType; }
		}

		/// <summary>The type that registered the property.</summary>
		public Type OwnerType
		{
			get { return ownerType; }
		}

		internal object DefaultValue
		{
			get { return defaultValue; }
		}
	}

	/// <summary>
	/// An object that keeps the values of its <see cref="DependencyProperty" /> properties, or the bindings that give them.
	/// </summary>
	public abstract class DependencyObject : IComponent
	{
		private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

		/// <summary>
		/// Gets the value of <paramref name="dependencyProperty" />: the value set, the bound value, or the type's default.
		/// </summary>
		public object GetValue(DependencyProperty dependencyProperty)
		{
			object value;
			if (!values.TryGetValue(dependencyProperty, out value))
			{
				return dependencyProperty.DefaultValue;
			}
			ActivityBind bind = value as ActivityBind;
			return bind != null ? bind.GetRuntimeValue(this) : value;
		}

		/// <summary>
		/// Sets the value of <paramref name="dependencyProperty" />; a bound property sets the property it is bound to.
		/// </summary>
		public void SetValue(DependencyProperty dependencyProperty, object value)
		{
			object current;
			ActivityBind bind = values.TryGetValue(dependencyProperty, out current) ? current as ActivityBind : null;
			if (bind != null)
			{
				bind.SetRuntimeValue(this, value);
			}
			else
			{
				values[dependencyProperty] = value;
			}
		}

		/// <summary>
		/// Binds <paramref name="dependencyProperty" /> to the property that <paramref name="bind" /> names.
		/// </summary>
		public void SetBinding(DependencyProperty dependencyProperty, ActivityBind bind)
		{
			values[dependencyProperty] = bind;
		}

		/// <summary>
		/// Tells whether <paramref name="dependencyProperty" /> is bound to another activity's property.
		/// </summary>
		public bool IsBindingSet(DependencyProperty dependencyProperty)
		{
			object value;
			return values.TryGetValue(dependencyProperty, out value) && value is ActivityBind;
		}

		#region IComponent (lets a designer be initialized with an activity)
		/// <summary>The site of the object in a designer; null when none hosts it.</summary>
		public ISite Site { get; set; }

		/// <summary>Occurs when the object is disposed.</summary>
		public event EventHandler Disposed;

		/// <summary>Releases the object.</summary>
		public void Dispose()
		{
			if (Disposed != null)
			{
				Disposed(this, EventArgs.Empty);
			}
		}
		#endregion
	}

	/// <summary>
	/// Binds a property to the property <see cref="Path" /> of the activity named <see cref="Name" /> in the same workflow.
	/// </summary>
	public sealed class ActivityBind
	{
		private readonly string name;
		private readonly string path;

		public ActivityBind(string name, string path)
		{
			this.name = name;
			this.path = path;
		}

		/// <summary>The name of the activity that holds the property.</summary>
		public string Name
		{
			get { return name; }
		}

		/// <summary>The name of the property.</summary>
		public string Path
		{
			get { return path; }
		}

		internal object GetRuntimeValue(DependencyObject target)
		{
			Activity source = Source(target);
			return source.GetType().GetProperty(path).GetValue(source, null);
		}

		internal void SetRuntimeValue(DependencyObject target, object value)
		{
			Activity source = Source(target);
			source.GetType().GetProperty(path).SetValue(source, value, null);
		}

		private Activity Source(DependencyObject target)
		{
			Activity root = target as Activity;
			while (root != null && root.Parent != null)
			{
				root = root.Parent;
			}
			Activity source = Find(root);
			if (source == null)
			{
				throw new InvalidOperationException("No activity named '" + name + "' in the workflow.");
			}
			return source;
		}

		private Activity Find(Activity activity)
		{
			if (activity == null || activity.Name == name)
			{
				return activity;
			}
			CompositeActivity composite = activity as CompositeActivity;
			if (composite != null)
			{
				foreach (Activity child in composite.Activities)
				{
					Activity found = Find(child);
					if (found != null)
					{
						return found;
					}
				}
			}
			return null;
		}
	}

	/// <summary>
	/// The status an activity returns from <see cref="Activity.Execute" />.
	/// </summary>
	public enum ActivityExecutionStatus
	{
		Closed = 3
	}

	/// <summary>
	/// The context in which an activity executes.
	/// </summary>
	public sealed class ActivityExecutionContext
	{
		internal ActivityExecutionContext()
		{
		}
	}

	/// <summary>
	/// An activity that can undo its work.
	/// </summary>
	public interface ICompensatableActivity
	{
		ActivityExecutionStatus Compensate(ActivityExecutionContext executionContext);
	}

	/// <summary>
	/// A step of a workflow.
	/// </summary>
	public class Activity : DependencyObject
	{
		private string name;
		private string description;
		private CompositeActivity parent;

		public Activity()
		{
		}

		/// <summary>The name of the activity, unique in its workflow.</summary>
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>What the activity does.</summary>
		public string Description
		{
			get { return description; }
			set { description = value; }
		}

		/// <summary>The activity that holds this one; null at the root of a workflow.</summary>
		public CompositeActivity Parent
		{
			get { return parent; }
			internal set { parent = value; }
		}

		/// <summary>
		/// Does the work of the activity.
		/// </summary>
		protected internal virtual ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
		{
			return ActivityExecutionStatus.Closed;
		}
	}

	/// <summary>
	/// An activity that holds other activities.
	/// </summary>
	public class CompositeActivity : Activity
	{
		private readonly ActivityCollection activities;

		public CompositeActivity()
		{
			activities = new ActivityCollection(this);
		}

		/// <summary>The activities held, in order.</summary>
		public ActivityCollection Activities
		{
			get { return activities; }
		}
	}

	/// <summary>
	/// The activities of a <see cref="CompositeActivity" />; adding one makes the composite its parent.
	/// </summary>
	public sealed class ActivityCollection : Collection<Activity>
	{
		private readonly CompositeActivity owner;

		internal ActivityCollection(CompositeActivity owner)
		{
			this.owner = owner;
		}

		protected override void InsertItem(int index, Activity item)
		{
			base.InsertItem(index, item);
			item.Parent = owner;
		}

		protected override void SetItem(int index, Activity item)
		{
			this[index].Parent = null;
			base.SetItem(index, item);
			item.Parent = owner;
		}

		protected override void RemoveItem(int index)
		{
			this[index].Parent = null;
			base.RemoveItem(index);
		}

		protected override void ClearItems()
		{
			foreach (Activity activity in this)
			{
				activity.Parent = null;
			}
			base.ClearItems();
		}
	}
}
