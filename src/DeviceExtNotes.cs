/*
 * Declares an empty DeviceExtNotes class with no members.
 */
using JZWLEngine.Net.Protocol;
using JZWLEngine.Managers;

public class DeviceExtNotes
{
}
