/*
 * Logs an entry line when created and an exit line when disposed, so a using block brackets its
 * work in the log.
 */
using System;
using Talnoren;

/// <summary>
/// Scoped log
/// </summary>
class BracketLog : IDisposable
{
	#region Constructors (1) 

	public BracketLog(string __name)
	{
		// A name such as A::B is logged as A.B.
		string name = __name.Replace("::", ".");
		_name = name;
		Util.WriteLog(name, " ->");
	}

	#endregion Constructors 

	#region Methods (2) 

	protected virtual void Dispose(bool disposing)
	{
		if (disposing)
		{
			Util.WriteLog(_name, "<- ");
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	#endregion Methods 

	#region Fields (1) 

	private string _name;

	#endregion Fields 
}
