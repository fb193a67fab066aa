/*
 * Thin extension wrappers that encode a Hashtable or a string dictionary to JSON text, and decode
 * a JSON string into an ArrayList or a Hashtable, all by handing the work to MiniJSON's encode and
 * decode calls.
 */
using System.Collections;
using System.Collections.Generic;

namespace PolyXXJSON
{
	/// <summary>
	/// Extension methods for MiniJSON.
	/// </summary>
	public static class MiniJsonExtensions
	{
		/// <summary>
		/// Converts the Hashtable to a json string.
		/// </summary>
		/// <returns>Json</returns>
		/// <param name="obj">需要转换的Hashtable</param>
		public static string toJson(this Hashtable obj)
		{
			return MiniJSON.jsonEncode(obj);
		}

		/// <summary>
		/// Converts the object to a json string.
		/// </summary>
		/// <returns>Json</returns>
		/// <param name="obj">需要转换的object</param>
		public static string toJson(this Dictionary<string, string> obj)
		{
			return MiniJSON.jsonEncode(obj);
		}

		/// <summary>
		/// Converts the json string to a ArrayList.
		/// </summary>
		/// <returns>An ArrayList.</returns>
		/// <param name="json">需要转换的json.</param>
		public static ArrayList arrayListFromJson(this string json)
		{
			// The as cast yields null instead of throwing when the decoded value is not an
			// ArrayList, for example when the JSON root is an object.
			return MiniJSON.jsonDecode(json) as ArrayList;
		}

		/// <summary>
		/// Converts the json string to a Hashtable.
		/// </summary>
		/// <returns>A Hashtable.</returns>
		/// <param name="json">需要转换的json.</param>
		public static Hashtable hashtableFromJson(this string json)
		{
			// Likewise gives null when the decoded root is an array or anything else that is not a
			// Hashtable.
			return MiniJSON.jsonDecode(json) as Hashtable;
		}
	}
}
