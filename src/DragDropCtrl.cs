/*
 * Keeps one shared instance that tracks a drag-and-drop handler for each Outlook inspector.
 * RegisterInspector reuses the stored handler for a known inspector or creates and stores a new
 * one, and either way calls Handle. UnregisterInspector calls Unhandle before dropping the handler
 * from the list. Exceptions in either path are logged and swallowed, so callers never see them.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Outlook;

namespace Talnoren
{
	/// <summary>
	/// Drag and drop event handling.
	/// </summary>
	internal class DragDropCtrl
	{
		public static DragDropCtrl Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new DragDropCtrl();
				}
				return _instance;
			}
		}

		// private constructor to prevent instantiation with the new operator

		private DragDropCtrl()
		{
		}

		// public methods

		public void RegisterInspector(Inspector __inspector)
		{
			DragDropHandler handler;
			try
			{
				handler = null;
				// just need to loop through the whole registered handlers in order to find the inspector in the param
				foreach (DragDropHandler handlerItem in _handlers)
				{
					if (handlerItem.Inspector.Equals(__inspector))
					{
						handler = handlerItem;
						break;
					}
				}
				if (handler != null)
				{
					// Calling Handle again on a known inspector hooks only child windows it has
					// not already registered.
					handler.Handle();
				}
				else
				{
					Util.WriteLog("RegisterInspector");

					handler = new DragDropHandler(__inspector);
					_handlers.Add(handler);
					handler.Handle();
				}
			}
			catch (System.Exception ex)
			{
				Util.WriteExceptionLog(ex);
			}
		}

		public void UnregisterInspector(Inspector __inspector)
		{
			DragDropHandler handler;
			try
			{
				handler = null;
				foreach (DragDropHandler handlerItem in _handlers)
				{
					if (handlerItem.Inspector.Equals(__inspector))
					{
						handler = handlerItem;
						break;
					}
				}
				if (handler != null)
				{
					Util.WriteLog("UnregisterInspector");

					// Unhandle puts back the previous drop targets; removing the handler
					// afterwards means a later registration builds a fresh one.
					handler.Unhandle();

					_handlers.Remove(handler);
				}
			}
			catch (System.Exception ex)
			{
				Util.WriteExceptionLog(ex);
			}
		}

		public bool IgnoreMessage
		{
			get { return _ignoreMessage; }
			set { _ignoreMessage = value; }
		}

		private static DragDropCtrl _instance = null;

		private readonly List<DragDropHandler> _handlers = new List<DragDropHandler>();

		private bool _ignoreMessage = false;
	}
}
