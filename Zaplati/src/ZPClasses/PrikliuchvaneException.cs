/*
 * Custom exception whose parameterless constructor supplies a fixed default message instead of an
 * empty one.
 */
using System;

namespace Zaplati.ZPClasses
{
	public class PrikliuchvaneException : Exception
	{
		public PrikliuchvaneException() : base("Грешка при приключване на месец") { }
		public PrikliuchvaneException(string message) : base(message) { }
		/// <summary>
		/// Keeps the causing exception as InnerException, preserving its stack trace.
		/// </summary>
		public PrikliuchvaneException(string message, Exception inner) : base(message, inner) { }
	}
}
