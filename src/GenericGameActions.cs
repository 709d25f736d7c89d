/*
 * Lets text scripts call public instance methods of a subclass by name. The constructor caches
 * each public instance method under its lower-cased name. Each entry point parses a command with
 * CommandDescription, looks the method up, and builds a delegate typed from its parameters. It
 * then converts the argument words with GetTypeParser and invokes the method. The four entry
 * points differ in what they do with the result and with errors: InvokeByName<T> returns and
 * rethrows, InvokeByName discards and only logs, AsString returns the result's ToString, and
 * ValidateInvoke does everything but the call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

public abstract class GenericGameActions
{
	private Dictionary<string, Action<string[]>> actionsCache = new Dictionary<string, Action<string[]>>();

	private Dictionary<string, MethodInfo> methodsCache = new Dictionary<string, MethodInfo>();

	/// <summary>
	/// These entry points are kept out of the cache, so a script naming them gets the not-found
	/// error.
	/// </summary>
	private readonly string[] GenericMethodNames = new[]
	{
		"InvokeByName", "ValidateInvoke", "AsString"
	};

	public GenericGameActions()
	{
		// GetMethods also returns inherited public methods such as ToString, so those are callable
		// too. Two public methods whose lower-cased names match, overloads included, make Add
		// throw and the constructor fail.
		var methodInfos = this.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance);
		var filteredMethods = methodInfos.Where(x => !GenericMethodNames.Contains(x.Name));
		foreach(var m in filteredMethods)
		{
			methodsCache.Add(m.Name.ToLower(), m);
		}
	}

	public T InvokeByName<T>(string command)
	{
		try
		{
			var desc = new CommandDescription(command);

			if(!methodsCache.ContainsKey(desc.MethodName))
			{
				throw new ArgumentException(string.Format("Method with name {0} not found!", desc.MethodName));
			}

			var methodInfo = methodsCache[desc.MethodName];

			var methodParameters = methodInfo.GetParameters().Select(x => x.ParameterType);
			var types = methodParameters.ToList();
			types.Add(typeof(T));

			// The delegate type must match the method exactly, so asking for bool from a void or
			// float method makes CreateDelegate throw, which lands in the catch.
			var funcType = System.Linq.Expressions.Expression.GetFuncType(types.ToArray());
			var @delegate = Delegate.CreateDelegate(funcType, this, methodInfo);

			var parsedParameters = ParseParameters(desc.Arguments.ToArray(), methodParameters);

			return (T)@delegate.DynamicInvoke(parsedParameters);
		}
		catch(Exception e)
		{
			UnityEngine.Debug.LogError("Failed to invoke command " + command);
			UnityEngine.Debug.LogException(e);
			// Logs and then rethrows, so the caller still sees the original exception.
			throw;
		}
	}

	public void InvokeByName(string command)
	{
		try
		{
			var desc = new CommandDescription(command);

			if(!methodsCache.ContainsKey(desc.MethodName))
			{
				throw new ArgumentException(string.Format("Method with name {0} not found!", desc.MethodName));
			}

			var methodInfo = methodsCache[desc.MethodName];

			var methodParameters = methodInfo.GetParameters().Select(x => x.ParameterType);
			var types = methodParameters.ToList();

			var actionType = System.Linq.Expressions.Expression.GetActionType(types.ToArray());
			var @delegate = Delegate.CreateDelegate(actionType, this, methodInfo);

			var parsedParameters = ParseParameters(desc.Arguments.ToArray(), methodParameters);

			@delegate.DynamicInvoke(parsedParameters);
		}
		catch(Exception e)
		{
			// Unlike the generic overload this swallows the error after logging, so a script keeps
			// running its later commands.
			UnityEngine.Debug.LogError("Failed to invoke command '" + command + "'");
			UnityEngine.Debug.LogException(e);
		}
	}

	public string AsString(string command)
	{
		try
		{
			var desc = new CommandDescription(command);

			if(!methodsCache.ContainsKey(desc.MethodName))
			{
				throw new ArgumentException(string.Format("Method with name {0} not found!", desc.MethodName));
			}

			var methodInfo = methodsCache[desc.MethodName];

			var methodParameters = methodInfo.GetParameters().Select(x => x.ParameterType);
			var types = methodParameters.ToList();
			// Using the method's own return type lets any non-void method be read; IsAfterTurn,
			// for example, gives "True" or "False".
			types.Add(methodInfo.ReturnType);

			var funcType = System.Linq.Expressions.Expression.GetFuncType(types.ToArray());
			var @delegate = Delegate.CreateDelegate(funcType, this, methodInfo);

			var parsedParameters = ParseParameters(desc.Arguments.ToArray(), methodParameters);

			return @delegate.DynamicInvoke(parsedParameters).ToString();
		}
		catch(Exception e)
		{
			UnityEngine.Debug.LogError("Failed to invoke command " + command);
			UnityEngine.Debug.LogException(e);
			throw;
		}
	}

	public bool ValidateInvoke(string command)
	{
		try
		{
			var desc = new CommandDescription(command);

			// An unknown name throws KeyNotFoundException from the indexer, which the catch turns
			// into false like any other failure.
			var methodInfo = methodsCache[desc.MethodName];

			if(methodInfo == null)
			{
				throw new ArgumentException(string.Format("Method with name {0} not found!", desc.MethodName));
			}

			var methodParameters = methodInfo.GetParameters().Select(x => x.ParameterType);
			var types = methodParameters.ToList();

			Type delegateType;
			if(methodInfo.ReturnType != typeof(void))
			{
				types.Add(methodInfo.ReturnType);
				delegateType = System.Linq.Expressions.Expression.GetFuncType(types.ToArray());
			}
			else
			{
				delegateType = System.Linq.Expressions.Expression.GetActionType(types.ToArray());
			}

			var @delegate = Delegate.CreateDelegate(delegateType, this, methodInfo);

			// Parsing runs only to surface argument errors; the result is discarded and the method
			// is never invoked.
			var parsedParameters = ParseParameters(desc.Arguments.ToArray(), methodParameters);
			return true;
		}
		catch(Exception e)
		{
			UnityEngine.Debug.Log("Error validating command " + command);
			UnityEngine.Debug.LogException(e);
			return false;
		}
	}

	private object[] ParseParameters(string[] stringValues, IEnumerable<Type> types)
	{
		// The argument count must equal the parameter count exactly; optional parameters get no
		// defaults here.
		if(stringValues.Count() != types.Count())
		{
			throw new ArgumentException("InvokableLogic error, parameters missing or too much.");
		}

		var result = new object[stringValues.Count()];

		for(var index = 0; index < stringValues.Count(); index++)
		{
			try
			{
				result[index] = GetTypeParser(types.ElementAt(index)).Invoke(stringValues[index]);
			}
			catch(Exception e)
			{
				// Wraps the parse error with the offending word and target type, keeping the
				// original as the inner exception.
				throw new Exception(
					string.Format("Failed to parse value {0} for type {1}", stringValues[index], types.ElementAt(index).ToString()), e);
			}
		}

		return result;
	}

	/// <summary>
	/// Only bool, string, int, long, decimal, float and double parameters can be parsed from script
	/// text; numbers are read with the invariant culture, so a dot is the decimal point.
	/// </summary>
	protected Func<string, object> GetTypeParser(Type type)
	{
		switch(Type.GetTypeCode(type))
		{
			case TypeCode.Boolean:
				return stringValue => bool.Parse(stringValue);

			case TypeCode.String:
				return stringValue => stringValue;

			case TypeCode.Int32:
				return stringValue => int.Parse(stringValue);

			case TypeCode.Int64:
				return stringValue => long.Parse(stringValue);

			case TypeCode.Decimal:
				return stringValue => decimal.Parse(stringValue, CultureInfo.InvariantCulture);

			case TypeCode.Single:
				return stringValue => float.Parse(stringValue, CultureInfo.InvariantCulture);

			case TypeCode.Double:
				return stringValue => double.Parse(stringValue, CultureInfo.InvariantCulture);
		}

		throw new ArgumentException(string.Format("Unsupported '{0}' type mapping.", type.ToString()));
	}
}
