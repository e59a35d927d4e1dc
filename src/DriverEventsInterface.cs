/*
 * Declares the callback signatures and the events a driver exposes. It reports status changes,
 * errors, command completion, device events and device messages, each as an integer code with text
 * where needed.
 */
namespace pelrorix
{	
public delegate void OnStatusChangeDelegate(int statusCode);
public delegate void OnErrorDelegate(int exceptionCode, string exceptionMessage);
public delegate void OnCommandCompleteDelegate(int exceptionCode);
public delegate void OnDeviceEventDelegate(int deviceEventCode, string deviceApplicationKey);
public delegate void OnDeviceMsgDelegate(int deviceMsgCode, string deviceMsg);

public interface DriverEventsInterface
{
	event OnStatusChangeDelegate OnStatusChangeEvent;
	event OnErrorDelegate OnErrorEvent;
	event OnCommandCompleteDelegate OnCommandCompleteEvent;
	event OnDeviceEventDelegate OnDeviceEventEvent;
	event OnDeviceMsgDelegate OnDeviceMsgEvent;
}
}
