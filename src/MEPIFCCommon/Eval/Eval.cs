/*
 * Evaluates an expression string against a part's data record by recursive descent. Evaluate
 * creates a Parser over the text, and Sum, Product and Factor call down through one another to
 * build the result. All of them advance one shared cursor, _pos, so each step reads from where the
 * one before it stopped. Factor asks EvalContext for the value of each name it reads.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Autodesk.Aec.Building.DatabaseServices;

namespace MEPIFCCommon.Eval
{
	/// <summary>
	/// The values an expression can name: the fields of a part's data record.
	/// </summary>
	public class EvalContext
	{
		private readonly DataRecord _record;

		public EvalContext(DataRecord record)
		{
			_record = record;
		}

		/// <summary>
		/// Names match without regard to case, and the first matching field wins. A Boolean,
		/// Integer or Real field gives that typed value; any other type gives its string.
		/// </summary>
		internal object Value(string name)
		{
			foreach (DataField field in _record.DataFields)
			{
				if (string.Equals(field.Name, name, StringComparison.OrdinalIgnoreCase))
				{
					switch (field.Type)
					{
						case CatalogDataType.Boolean: return field.ValueBoolean;
						case CatalogDataType.Integer: return field.ValueInteger;
						case CatalogDataType.Real: return field.ValueDouble;
						default: return field.ValueString;
					}
				}
			}
			throw new KeyNotFoundException(string.Format("Unknown name '{0}'.", name));
		}
	}

	/// <summary>
	/// Evaluates an arithmetic expression: numbers, field names, + - * /, parentheses and unary minus.
	/// An expression that is just a name gives the field's own value; arithmetic gives a double.
	/// </summary>
	public static class Eval
	{
		public static object Evaluate(EvalContext context, string expression)
		{
			Parser parser = new Parser(context, expression);
			object result = parser.Sum();
			// Text left over after the top-level sum is an error, not ignored: in "2 3" the parse
			// stops before '3'.
			if (parser.Peek() != '\0')
				throw parser.Error();
			return result;
		}

		private class Parser
		{
			private readonly EvalContext _context;
			private readonly string _text;
			private int _pos;

			public Parser(EvalContext context, string text)
			{
				_context = context;
				_text = text;
			}

			// The next character after white space, '\0' at the end
			public char Peek()
			{
				while (_pos < _text.Length && char.IsWhiteSpace(_text[_pos]))
					_pos++;
				return _pos < _text.Length ? _text[_pos] : '\0';
			}

			public FormatException Error()
			{
				// The position is counted from 1: for "2 3" the cursor is at index 2, so the
				// message says position 3.
				return new FormatException(string.Format("Syntax error at position {0} of \"{1}\".", _pos + 1, _text));
			}

			public object Sum()
			{
				object left = Product();
				for (char op = Peek(); op == '+' || op == '-'; op = Peek())
				{
					_pos++;
					double right = Number(Product());
					// The operators are left-associative, so "8-2-1" is (8-2)-1 = 5.
					left = op == '+' ? Number(left) + right : Number(left) - right;
				}
				return left;
			}

			private object Product()
			{
				object left = Factor();
				for (char op = Peek(); op == '*' || op == '/'; op = Peek())
				{
					_pos++;
					double right = Number(Factor());
					// Division by zero is not checked, so it follows double arithmetic: "1/0"
					// gives infinity.
					left = op == '*' ? Number(left) * right : Number(left) / right;
				}
				return left;
			}

			private object Factor()
			{
				char c = Peek();
				int start = _pos;
				if (c == '-')
				{
					_pos++;
					// Unary minus binds tighter than * and /, so "-2*3" is (-2)*3, and "--2" nests
					// to 2.
					return -Number(Factor());
				}
				if (c == '(')
				{
					_pos++;
					object value = Sum();
					if (Peek() != ')')
						throw Error();
					_pos++;
					return value;
				}
				if (char.IsDigit(c) || c == '.')
				{
					// Digits and dots are read as one run, so "1.2.3" or "." fails to parse.
					// AllowDecimalPoint accepts no sign or exponent.
					while (_pos < _text.Length && (char.IsDigit(_text[_pos]) || _text[_pos] == '.'))
						_pos++;
					double number;
					if (!double.TryParse(_text.Substring(start, _pos - start), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out number))
						throw Error();
					return number;
				}
				if (char.IsLetter(c) || c == '_')
				{
					while (_pos < _text.Length && (char.IsLetterOrDigit(_text[_pos]) || _text[_pos] == '_'))
						_pos++;
					// A name begins with a letter or underscore and may then contain digits, so
					// "x2" is one name. "2x" reads 2 and then fails at x.
					return _context.Value(_text.Substring(start, _pos - start));
				}
				throw Error();
			}

			private static double Number(object value)
			{
				// A Boolean converts to 1 or 0. A string field must parse as an invariant-culture
				// number, or this throws.
				return Convert.ToDouble(value, CultureInfo.InvariantCulture);
			}
		}
	}
}
