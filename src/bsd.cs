/*
 * Reads records and tables from a compiled binary's metadata and maps indices, tokens and symbol
 * names to addresses, field offsets and slot ranges. MetadataReader3 holds the loaded tables and
 * leaves address translation to subclasses through its abstract members. Its lookups branch on
 * SymbolLoader.Threshold to pick a table layout, and LocateRegistrations falls back to console
 * input when scanning finds nothing. Around it sit a link record read from a stream, a lazily
 * loaded view of one method's debug scopes and sequence points, a Freezable-based trigger action
 * that attaches to one object, and an extension that closes native handles. The TRACE define keeps
 * this file's Trace.TraceError call compiled in.
 */
#define TRACE
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Reflection;
using System.Diagnostics;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection.Metadata;
using System.Security;
using System.Windows;
using System.Windows.Controls.Primitives;

internal sealed class ModeSpec : ExpressionBase
{
	public override void Write(CodeWriter writer, in CodeWriter2 context, int indent)
	{
		// Passes the context by reference rather than copying it, and the indent unchanged.
		writer.WriteModeSpec(in context, indent);
	}
}
