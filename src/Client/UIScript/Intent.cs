using UnityEngine;
using System.Collections.Generic;
using System;
namespace Client.UIScript
{
	/// <summary>
	/// Carries the window type, the flags and any named arguments for a window request; UIMgr reads
	/// only the window type.
	/// </summary>
	public class Intent
	{
		/// <summary>
		/// Flag values are single bits, so they can be combined with bitwise OR; the window type
		/// constructor starts with FLAG_DEFAULT.
		/// </summary>
		public const int FLAG_DEFAULT = 0x00000008;
		public const int FLAG_CLEAR_TOP = 0x00000004;
		public const int FLAG_NO_HISTORY = 0x00000002;
		public const int FLAG_RESET_TASK_IF_NEEDED = 0x00000001;
		
		private Type windowType;//class name <window class type>
		private Dictionary<string, object> mMap;//arg map
		private int mFlags;//flag
		
		/// <summary>
		/// Leaves the window type null and the flags at 0 until SetWindowType and SetFlag are
		/// called.
		/// </summary>
		public Intent ()
		{
		}
		
		public Intent (Type type)
		{
			mFlags = FLAG_DEFAULT;
			windowType = type;
		}
		
		/// <summary>
		/// Gets the type of the window.
		/// </summary>
		/// <returns>
		/// The window type.
		/// </returns>
		internal Type GetWindowType ()
		{
			return windowType;
		}
		
		/// <summary>
		/// Sets the type of the window.
		/// </summary>
		/// <param name='type'>
		/// window type.
		/// </param>
		public void SetWindowType (Type type)
		{
			windowType = type;
		}
		
		/// <summary>
		/// Sets the flag. 
		/// </summary>
		/// <param name='flags'>
		/// flags.
		/// </param>
		public void SetFlag (int flags)
		{
			// Replaces every flag at once rather than adding one to those already set.
			mFlags = flags;
		}
		
		/// <summary>
		/// Gets the flag.
		/// </summary>
		/// <returns>
		/// The flag.
		/// </returns>
		public int GetFlag ()
		{
			return mFlags;
		}
		
		/// <summary>
		/// put extra arg
		/// </summary>
		/// <param name='name'>
		/// name.
		/// </param>
		/// <param name='obj'>
		/// Object(args).
		/// </param>
		public void PutExtra (string name, object obj)
		{
			// Removing first lets a repeated name overwrite its earlier value, since
			// Dictionary.Add would throw on a duplicate key.
			if (Bundle ().ContainsKey (name)) {
				Bundle ().Remove (name);
			}
			Bundle ().Add (name, obj);
		}
		
		/// <summary>
		/// get extra arg
		/// </summary>
		/// <returns>
		/// The extra.
		/// </returns>
		/// <param name='name'>
		/// name.
		/// </param>
		/// <param name='obj'>
		/// default Object(args).
		/// </param>
		public object GetExtra (string name, object obj)
		{
			// Returns the caller's default when the name was never stored, so an explicitly stored
			// null comes back as null.
			if (Bundle ().ContainsKey (name)) {
				return Bundle () [name];
			}
			return obj;
		}
		
		/// <summary>
		/// Bundle this instance.
		/// </summary>
		private Dictionary<string, object> Bundle ()
		{
			// The map is created on first use, so an intent with no extras allocates nothing.
			if (mMap == null) {
				mMap = new Dictionary<string, object> ();
			}
			return mMap;
		}
	}
}
