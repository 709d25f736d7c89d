/*
 * Splits a command on spaces into a lower-cased method name and its argument words; "Ms health all
 * -5" gives "ms" and three arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class CommandDescription
{
	public CommandDescription(string command)
	{
		if(string.IsNullOrEmpty(command))
		{
			throw new ArgumentException("Empty command exception.");
		}

		var split = command.Split(new char[] {' '}, StringSplitOptions.RemoveEmptyEntries);
		MethodName = split.First().ToLower();
		var parameters = split.ToList();
		parameters.RemoveAt(0);
		Arguments = parameters;
	}
	public string MethodName { get; private set; }
	public List<string> Arguments { get; private set; }
}
