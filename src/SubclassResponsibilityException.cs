/*
 * An exception type that offers the three usual Exception constructors: no arguments, a message,
 * or a message with an inner exception.
 */
using System;

public class SubclassResponsibilityException : Exception {
	public SubclassResponsibilityException (){}
	public SubclassResponsibilityException (string message): base(message) {}
	public SubclassResponsibilityException (string message, Exception inner): base (message, inner) {}
}
