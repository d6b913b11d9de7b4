/*
 * Collects EngineError objects in the order they are added and exposes them by index and count;
 * only code in this assembly can add errors or create the status.
 */
using System;
using java.lang;
using java.util;

#pragma warning disable 109

namespace cytanor.report
{
	[System.Serializable]
	public class EngineStatus : java.lang.Object, java.io.Serializable.__Interface
	{
		private ArrayList errors;

		internal EngineStatus()
		{
			errors = new ArrayList();
		}

		public virtual EngineError getError(int index)
		{
			return (EngineError)errors.@get(index);
		}

		public virtual int getErrorCount()
		{
			return errors.size();
		}

		internal virtual bool AddError(EngineError ee)
		{
			return errors.@add(ee);
		}
	}
}
