// Stand-in for the handheld's hardware (battery, GPRS modem, scanner, printer port, taskbar).
namespace Zenbenia.Device
{
    public static class DeviceStandIn
    {
    }
}
