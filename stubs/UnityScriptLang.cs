// Stands in for Unity's UnityScript runtime (UnityScript.Lang); late binding hands on to Boo.Lang's RuntimeServices.
using System;
using System.Collections;
using Boo.Lang.Runtime;

namespace UnityScript.Lang
{
	public class Array : CollectionBase
	{
		public Array() { }
		public Array(IEnumerable items) { foreach (object o in items) InnerList.Add(o); }
		public object this[int index] { get => InnerList[index]; set => InnerList[index] = value; }
		public int length => Count;
		public void Add(object value) => InnerList.Add(value);
		public void Push(object value) => InnerList.Add(value);
		public System.Array ToBuiltin(Type type) => InnerList.ToArray(type);
		public static explicit operator Array(System.Array a) => new Array(a);
		public override string ToString() => string.Join(",", InnerList.ToArray());
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value) => (int)double.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
	}

	public static class Extensions
	{
		public static int get_length(System.Array a) => a.Length;
	}

	public static class UnityRuntimeServices
	{
		public abstract class ValueTypeChange
		{
			public abstract void Propagate();
		}

		public class MemberValueTypeChange : ValueTypeChange
		{
			readonly object target, value;
			readonly string member;
			public MemberValueTypeChange(object target, string member, object value) { this.target = target; this.member = member; this.value = value; }
			public override void Propagate() => RuntimeServices.SetProperty(target, member, value);
		}

		public static object GetProperty(object target, string name) => RuntimeServices.GetProperty(target, name);
		public static object Invoke(object target, string name, object[] args, Type scriptBaseType) => RuntimeServices.Invoke(target, name, args);
		public static IEnumerator GetEnumerator(object obj) => obj == null ? ((IEnumerable)System.Array.Empty<object>()).GetEnumerator() : ((IEnumerable)obj).GetEnumerator();
		/// <summary>
		/// The body is empty in this stub, so assigning to a for-in loop variable leaves the
		/// collection unchanged; UnityScript's runtime writes that new value back into the list
		/// being iterated.
		/// </summary>
		public static void Update(IEnumerator enumerator, object newValue) { }
		public static void PropagateValueTypeChanges(ValueTypeChange[] changes)
		{
			foreach (ValueTypeChange c in changes) c.Propagate();
		}
	}
}
