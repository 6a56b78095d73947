/*
 * Represents one watched location in another process's memory as an editable entry that is saved
 * as JSON. The address is kept as a hex string and parsed again on every read or write. Commit
 * polls the location and posts a change notification through the application dispatcher, while
 * assigning Value writes the new text to memory before storing it. Each setter returns early on an
 * unchanged value, so a no-op assignment raises no notification.
 */
using App;
using System;
using System.Text.Json.Serialization;
using System.Windows;
namespace App
{
[MarkerAttribute((byte)1)]
[FlagAttribute((byte)0)]
public sealed class MemoryEntry : ValueEditor
{
private string guid;
private bool isFocused;
private string address;
private bool readOnly;
public int byteSize = 4;
private string description = ResourceStringTable.GetString(104992636);
private ValueKind type = ValueKind.Int32;
private string value = ResourceStringTable.GetString(105022124);
[JsonPropertyName(";,,,..;;;;...;..,...;;,..;,.,;")]
public string Guid
{
get
{
// The identifier is created on first read, so an entry loaded without one gets a fresh value that
// then stays fixed.
if (string.IsNullOrEmpty(guid))
{
guid = System.Guid.NewGuid().ToString();
}
return guid;
}
set
{
if (value == guid)
{
return;
}
guid = value;
OnPropertyChanged(ResourceStringTable.GetString(104918611));
}
}
[JsonIgnore]
public bool IsFocused
{
get
{
return isFocused;
}
set
{
isFocused = value;
}
}
[JsonPropertyName(",;.;,.;,,;..;,,;..,;......,.,,")]
public string Description
{
get
{
return description;
}
set
{
if (value == description)
{
return;
}
description = value;
OnPropertyChanged(ResourceStringTable.GetString(105021336));
}
}
[JsonPropertyName(".,.,.;,,;;..;.;.;;.,.;;;.,,;.;")]
public string Address
{
get
{
return address;
}
set
{
if (value == address)
{
return;
}
address = value;
OnPropertyChanged(ResourceStringTable.GetString(105045138));
}
}
[JsonPropertyName(";,;;,,;,,...,,.;.,..;.,;,;,.;.")]
public ValueKind Type
{
get
{
return type;
}
set
{
if (value == type)
{
return;
}
type = value;
OnPropertyChanged(ResourceStringTable.GetString(105037180));
}
}
[JsonPropertyName(",;;;;.,,,;;,,.;;;..;,,;..,.;.,")]
public bool ReadOnly
{
get
{
return readOnly;
}
set
{
if (value == readOnly)
{
return;
}
readOnly = value;
OnPropertyChanged(ResourceStringTable.GetString(104917382));
}
}
[JsonIgnore]
public override object ObjectValue
{
get
{
return Value;
}
}
public override void Commit()
{
// While IsFocused is set, or the entry is read-only, no read happens and the stored value is left
// as it is.
if (IsFocused || ReadOnly)
{
return;
}
if (string.IsNullOrEmpty(Address))
{
return;
}
string current = ProcessMemory.ReadValue(Type, ProcessAnalyzer.ParseHexAddress(Address), 16);
if (current.Equals(this.value))
{
return;
}
// The field is set directly rather than through the Value setter, so the value just read is not
// written back. The notification is dropped if there is no current application or dispatcher.
this.value = current;
System.Windows.Application.Current?.Dispatcher?.BeginInvoke(new Action(RaiseValueChanged));
}
[JsonPropertyName(",,.;;,..,...;;,;....;;.,...;,;")]
public string Value
{
get
{
return this.value;
}
set
{
if (value == this.value)
{
return;
}
// Memory is written only when there is an address and the entry is writable. Otherwise the new
// text is still stored and announced.
if (!string.IsNullOrEmpty(Address) && !ReadOnly)
{
ProcessMemory.WriteValue(Type, ProcessAnalyzer.ParseHexAddress(Address), string.Empty, value, ProcessMemory.OperationMode.Default);
}
this.value = value;
OnPropertyChanged(ResourceStringTable.GetString(105036954));
}
}
private void RaiseValueChanged()
{
OnPropertyChanged(ResourceStringTable.GetString(105036954));
}
}
}
