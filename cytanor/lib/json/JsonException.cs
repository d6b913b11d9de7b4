/*
 * Turns failures in Json encoding or decoding into an unchecked exception. create passes an
 * existing JsonException through unchanged and wraps any other exception as its cause, so an error
 * is never wrapped twice.
 */
using java.lang;

namespace cytanor.lib.json
{
    /// <summary>
    /// Exception thrown during encoding or decoding of Json.
    /// </summary>
	public class JsonException : RuntimeException
	{
		internal JsonException(string message) : base(message)
		{
		}

		public static JsonException create(System.Exception cause)
		{
			JsonException result;
			if (cause is JsonException)
			{
				result = (JsonException)cause;
			}
			else
			{
				result = new JsonException(cause);
			}
			return result;
		}

		private JsonException(System.Exception cause) : base(cause)
		{
		}

		internal JsonException(string message, System.Exception cause) : base(message, cause)
		{
		}
	}
}
