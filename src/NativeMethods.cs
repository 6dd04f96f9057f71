/*
 * Declares the Win32 and OLE calls used to list a window's child windows, read a window's text and
 * swap a window's drop target, plus the COM interfaces those calls need. GetChildWindows passes a
 * GCHandle to its list through EnumChildWindows so that the EnumWindow callback can fill it.
 * changeDragDropHandler installs a CustomDropTarget. That target forwards drag feedback to the
 * previous target, reads the dropped file paths itself and raises FilesEvent with them. If reading
 * fails, the previous target handles the drop instead.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;

namespace Talnoren
{
    class NativeMethods
    {
        /// <summary>
        /// Win32 values: S_OK is the success HRESULT, CF_HDROP is the clipboard format for a
        /// dropped file list, and the two message IDs ask a window for its text length and its
        /// text.
        /// </summary>
        public static uint S_OK = 0;
        public static short CF_HDROP = 15;
        public static int WM_GETTEXT = 13;
        public static int WM_GETTEXTLENGTH = 14;

        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr GetProp(IntPtr hWnd, string lpString);

        [DllImport("user32.dll")]
        public static extern bool EnumChildWindows(IntPtr window, EnumWindowProc callback, IntPtr i);



        [DllImport("ole32.dll")]
        public static extern int RegisterDragDrop(IntPtr hwnd, IDropTarget pDropTarget);

        [DllImport("ole32.dll")]
        public static extern int RevokeDragDrop(IntPtr hwnd);


        [DllImport("User32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, StringBuilder lParam);


        [DllImport("Shell32.dll")]
        public static extern uint DragQueryFile(
            IntPtr hDrop,
            uint iFile,
            StringBuilder lpszFile,
            uint cch
            );

        [DllImport("ole32.dll")]
        public static extern void ReleaseStgMedium(ref STGMEDIUM medium);

        #region methods for listing child windows
        public delegate bool EnumWindowProc(IntPtr hWnd, IntPtr parameter);

        /// <summary>
        /// Native code sees the list only as a GCHandle address, and EnumWindow turns that address
        /// back into the list for each child handle. The handle is freed in finally even if
        /// enumeration throws. The list ends up holding every descendant window in the order
        /// Windows reports them.
        /// </summary>
        public static List<IntPtr> GetChildWindows(IntPtr parent)
        {
            var result = new List<IntPtr>();
            var listHandle = GCHandle.Alloc(result);
            try
            {
                var childProc = new EnumWindowProc(EnumWindow);
                var ptr = GCHandle.ToIntPtr(listHandle);
                EnumChildWindows(parent, childProc, ptr);
            }
            finally
            {
                if (listHandle.IsAllocated)
                    listHandle.Free();
            }
            return result;
        }

        /// <summary>
        /// Returns true so that enumeration continues over all children. The pointer must be a
        /// GCHandle to a List&lt;IntPtr&gt;; otherwise the method throws.
        /// </summary>
        public static bool EnumWindow(IntPtr handle, IntPtr pointer)
        {
            var gch = GCHandle.FromIntPtr(pointer);
            var list = gch.Target as List<IntPtr>;
            if (list == null)
            {
                throw new InvalidCastException("GCHandle Target could not be cast as List<IntPtr>");
            }

            list.Add(handle);
            return true;
        }
        #endregion

        /// <summary>
        /// WM_GETTEXTLENGTH gives the length without the terminating null, so the buffer gets one
        /// extra character. Its capacity is passed as wParam so that WM_GETTEXT stops there.
        /// Example: a 5-character text gives capacity 6.
        /// </summary>
        public static string GetWindowTextRaw(IntPtr hwnd)
        {
            //Send message 
            int length = (int)SendMessage(hwnd, (uint)WM_GETTEXTLENGTH, IntPtr.Zero, null);
            //Set length of returning characters.
            StringBuilder sb = new StringBuilder(length + 1);
            IntPtr cRet = (IntPtr)sb.Capacity;
            //Send message.
            SendMessage(hwnd, (uint)WM_GETTEXT, cRet, sb);
            //Return.
            return sb.ToString();
        }

        /// <summary>
        /// Revokes the current registration before registering the new target, because a window can
        /// hold only one. If registration fails, oldDropTarget is registered again and the failure
        /// is logged, so the window keeps its previous drop behaviour. Returns true only when the
        /// new target took.
        /// </summary>
        public static bool changeDragDropHandler(IntPtr ptr, IDropTarget oldDropTarget, IDropTarget newDropTarget)
        {
            RevokeDragDrop(ptr);
            if (RegisterDragDrop(ptr, newDropTarget) != S_OK)
            {
                RegisterDragDrop(ptr, oldDropTarget);
                Util.WriteLog(ptr.ToString() + " failed", "RegisterDragDrop");
                return false;
            }
            return true;
        }

        #region CustomDropTarget
        /// <summary>
        /// COM's IDropTarget, imported by its interface ID. The methods follow vtable order and
        /// must not be reordered.
        /// </summary>
        [Guid("00000122-0000-0000-C000-000000000046")]
        [ComImport]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IDropTarget
        {
            void DragEnter(IDataObject dataObject, UInt32 keyState, Point pt, ref UInt32 effect);
            void DragOver(UInt32 keyState, Point pt, ref UInt32 effect);
            void DragLeave();
            void Drop(IDataObject dataObject, UInt32 keyState, Point pt, ref UInt32 effect);
        }

        /// <summary>
        /// Exposed to COM so that it can be registered with RegisterDragDrop. DragEnter, DragOver
        /// and DragLeave pass straight to OldDropTarget so the usual drag feedback stays; when
        /// OldDropTarget is null, they leave effect unchanged.
        /// </summary>
        [ComVisible(true)]
        public class CustomDropTarget : IDropTarget
        {

            public event DroppedFilesDelegate FilesEvent;
            public IDropTarget OldDropTarget;

            private void publishDroppedFiles(string[] array)
            {
                var handlerFilesEvent = FilesEvent;
                if (handlerFilesEvent != null)
                {
                    handlerFilesEvent(array);
                }
            }

            #region IDropTarget Members

            public virtual void DragEnter(IDataObject dataObject, uint keyState, Point pt, ref uint effect)
            {
                if (OldDropTarget != null)
                {
                    OldDropTarget.DragEnter(dataObject, keyState, pt, ref effect);
                }
            }

            public virtual void DragOver(uint keyState, Point pt, ref uint effect)
            {
                if (OldDropTarget != null)
                {
                    OldDropTarget.DragOver(keyState, pt, ref effect);
                }
            }

            public virtual void DragLeave()
            {
                if (OldDropTarget != null)
                {
                    OldDropTarget.DragLeave();
                }
            }

            /// <summary>
            /// Asks the data object for an HDROP in global memory. A drag that carries no file list
            /// makes GetData throw, and the catch then hands the whole drop to OldDropTarget.
            /// </summary>
            public virtual void Drop(IDataObject dataObject, uint keyState, Point pt, ref uint effect)
            {
                STGMEDIUM medium = new STGMEDIUM();
                List<string> filesPath = new List<string>();
                try
                {

                    Util.WriteLog("Drop()");

                    FORMATETC fmt = new FORMATETC();
                    fmt.cfFormat = CF_HDROP;
                    fmt.dwAspect = DVASPECT.DVASPECT_CONTENT;
                    fmt.tymed = TYMED.TYMED_HGLOBAL;

                    dataObject.GetData(ref fmt, out medium);

                    IntPtr data = medium.unionmember;
                    // Index uint.MaxValue makes DragQueryFile return the number of files instead
                    // of a name. With a null buffer, each later call returns a name's length
                    // without its terminating null, hence length + 1.
                    var files_count = (int)DragQueryFile(data, uint.MaxValue, null, 0);
                    for (var i = 0; i < files_count; i++)
                    {
                        var length = (int)DragQueryFile(data, (uint)i, null, 0);
                        if (length <= 0)
                            continue;
                        var builder = new StringBuilder(length + 1);
                        if (DragQueryFile(data, (uint)i, builder, (uint)builder.Capacity) > 0)
                        {
                            filesPath.Add(builder.ToString());
                        }
                    }

                    // The previous target received DragEnter and DragOver but not this drop, so it
                    // is sent DragLeave to end its drag.
                    DragLeave();
                }
                catch (Exception ex)
                {
                    Util.WriteExceptionLog(ex);
                    if (OldDropTarget != null)
                    {
                        Util.WriteLog("Using default feature for this dropped item");
                        OldDropTarget.Drop(dataObject, keyState, pt, ref effect);
                    }

                }
                finally
                {
                    // Runs on success and on failure, after any fallback Drop, and releases the
                    // medium and this wrapper's reference to the data object.
                    NativeMethods.ReleaseStgMedium(ref medium);
                    Marshal.ReleaseComObject(dataObject);
                }

                // The event is raised only after cleanup and outside the try. A handler's
                // exception is therefore not caught here and does not trigger the fallback drop.
                // Nothing is raised when no path was read.
                if (filesPath.Count != 0)
                {
                    var count = filesPath.Count;
                    Util.WriteLog(count.ToString(), "Files count");

                    var ev = FilesEvent;

                    var data = filesPath.ToArray();
                    if (ev != null)
                    {
                        ev(data);
                    }
                }

            }


            #endregion
        }
        #endregion

        /// <summary>
        /// COM's IOleWindow, whose GetWindow returns the window handle behind a COM object. It is
        /// declared in vtable order.
        /// </summary>
        [Guid("00000114-0000-0000-C000-000000000046")]
        [ComImport]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IOleWindow
        {
            void GetWindow(ref IntPtr phwnd);

            void ContextSensitiveHelp(
                [In, MarshalAs(UnmanagedType.Bool)] bool fEnterMode);
        }


    }
}
