using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// A server's reply: its JSON object, or the error of the request or of the parse.
/// </summary>
public class PhpHelper {
	public object jsonOutput;
	public string error;

	public PhpHelper (WWW www) {
		error = www.error;
		if (error == null) {
			try {
				jsonOutput = JsonConvert.DeserializeObject<Dictionary<string, object>> (www.text);
			} catch (JsonException exception) {
				error = exception.Message;
			}
		}
	}
}
