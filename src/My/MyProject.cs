namespace DISM_Tool.My
{
    // VB's "My" namespace, as far as Form1 uses it.
    internal static class MyProject
    {
        internal static Microsoft.VisualBasic.Devices.Computer Computer { get; } = new Microsoft.VisualBasic.Devices.Computer();
    }
}
