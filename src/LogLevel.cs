/*
 * Log categories ordered by number, from none through error up to flow.
 */
namespace pelrorix
{	
public enum LogLevel
{
	none = 0,
    error = 1,
    warning = 2,
    app = 3,
    socket = 4,
    flow = 5
}
}
