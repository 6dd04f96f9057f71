using Microsoft.Office.Interop.Outlook;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Talnoren
{
	/// <summary>
	/// Call Windows low level functions to inject our own drop handler
	/// </summary>
	internal class DragDropHandler
	{

		// public methods

		public DragDropHandler( Inspector _inspector )
		{
			inspector = _inspector;
		}

		public Inspector Inspector
		{
			get { return inspector; }
		}

		public void Handle()
		{
			IntPtr inspectorHWND = default(IntPtr);

			// Check if inspectorHWND is really something or not,
			// if it really contains a valid HWND value
			// then continue with the handling
			var owindow = inspector as NativeMethods.IOleWindow;
			// Without IOleWindow or a nonzero HWND there is no window to hook, so nothing happens.
			if (owindow != null)
			{
				owindow.GetWindow(ref inspectorHWND);
				if (inspectorHWND == IntPtr.Zero)
					return;
			}
			else
			{
				return;
			}

			Util.WriteDebugLog("Begin", "Handle");
			IntPtr childWindowHWND;
			NativeMethods.CustomDropTarget customTarget;
			string childWindowName;
			List<IntPtr> subHwnds = NativeMethods.GetChildWindows(inspectorHWND);
			for (int i = 0; i < subHwnds.Count; i++)
			{
				childWindowHWND = subHwnds[i];
				try
				{
					// Windows hooked by an earlier call are skipped, so repeated Handle calls
					// never wrap a target twice.
					if (childWindowHWND == IntPtr.Zero || registeredDictionary.ContainsKey(childWindowHWND))
						continue;
					childWindowName = NativeMethods.GetWindowTextRaw(childWindowHWND);
					if (string.IsNullOrEmpty(childWindowName))
						continue;
					// The hook goes on the next window in the child list; if the title is last,
					// the index throws and is logged.
					if (childWindowName == StaticText.AttachmentsTitle)
					{
						// subsibling window is the window that we must use as droptarget
						childWindowHWND = subHwnds[i + 1];
					}
					else if (childWindowName != StaticText.MessageTitle)
					{
						continue;
					}

					// Checked again because the window may have been swapped for its sibling.
					if (registeredDictionary.ContainsKey(childWindowHWND))
						continue;
					IntPtr childWindowProp = NativeMethods.GetProp(childWindowHWND, "OleDropTargetInterface");

					// Continue only if the old target is registered, other targets are disabled
					if (childWindowProp == IntPtr.Zero)
						continue;

					// get the actuall targeting interface
					NativeMethods.IDropTarget oldTarget = Marshal.GetObjectForIUnknown(childWindowProp) as NativeMethods.IDropTarget;

					customTarget = new NativeMethods.CustomDropTarget();
					customTarget.OldDropTarget = oldTarget;

					// do the injection ( if its registered with our target then we dont touch it, else we must re-register )
					if (!NativeMethods.changeDragDropHandler(childWindowHWND, oldTarget, customTarget))
						continue;

					// Subscribed and recorded only after the swap succeeds, so Unhandle restores
					// exactly the windows changed.
					customTarget.FilesEvent += OnFilesEvent;
					registeredDictionary.Add(childWindowHWND, customTarget);

					Util.WriteDebugLog("[" + i.ToString() + "]=" + childWindowHWND.ToString() + " -> " + childWindowName, "ChildWindowName");
				}
				catch (System.Exception ex)
				{
					// A failure on one child window is logged and the rest are still processed.
					Util.WriteExceptionLog(ex);
				}
			}
			Util.WriteDebugLog("End", "Handle");
		}

		public void Unhandle()
		{
			if (IsSet)
			{
				var e = registeredDictionary.GetEnumerator();

				while (e.MoveNext())
				{
					// e.Current.Key -> HWND child window
					var current = e.Current;
					NativeMethods.changeDragDropHandler(current.Key, current.Value, current.Value.OldDropTarget);
					var disposable = current.Value as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}

				// Emptied so a later Handle call can hook the same windows again.
				registeredDictionary.Clear();
			}
		}

		private bool IsSet
		{
			get { return registeredDictionary.Count > 0; }
		}

		private void OnFilesEvent(string[] __filePaths)
		{
			Util.AddAttachmentsTo(inspector, __filePaths);
		}

		private Inspector inspector;

		private readonly Dictionary<IntPtr, NativeMethods.CustomDropTarget> registeredDictionary = new Dictionary<IntPtr, NativeMethods.CustomDropTarget>();
	}
}
