/*
 * Declares a callback type that receives an array of file path strings.
 */
namespace Talnoren
{
    internal delegate void DroppedFilesDelegate(string[] __filePaths);
}
