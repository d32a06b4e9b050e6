/*
 * Empty payload type for events that carry no data.
 */
using System;

namespace TORRIREX.Events
{
	public class Void
	{
	}
}
