/*
 * Measures wall-clock time between a Start and a Stop call, both read from DateTime.Now.
 */
using System;

namespace NetworkLayer.Utilitaires
{
	public class TALDABEXChrono
	{
		private DateTime _Start = DateTime.Now;
		private DateTime _Stop = DateTime.Now;
		
		public TimeSpan ElapsedTime
		{
			get
			{
				// Negative if Start was called after the last Stop.
				return _Stop - _Start;
			}
		}

		public void Start()
		{
			_Start = DateTime.Now;
		}
		
		public void Stop()
		{
			_Stop = DateTime.Now;
		}

		public TimeSpan StopAndLook()
		{
			_Stop = DateTime.Now;

			return (_Stop - _Start);
		}
	}
}
