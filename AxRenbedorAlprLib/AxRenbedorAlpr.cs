namespace AxRenbedorAlprLib
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of the control, as the type library importer makes it: the dispatch
    /// interface and its events, created through AxRenbedorAlprClass.
    /// </summary>
    [ComImport()]
    [Guid("D6FCF609-9E75-44F6-8537-3E32D81B5746")]
    [CoClass(typeof(AxRenbedorAlprClass))]
    public interface AxRenbedorAlpr : _DAxRenbedorAlpr, _DAxRenbedorAlprEvents_Event
    {
    }

    /// <summary>
    /// Managed view of the outgoing event interface. It declares no members here: the runtime
    /// joins it to _DAxRenbedorAlprEvents_EventProvider, whose add_ and remove_ methods advise the
    /// control's connection point.
    /// </summary>
    [ComEventInterface(typeof(_DAxRenbedorAlprEvents), typeof(_DAxRenbedorAlprEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _DAxRenbedorAlprEvents_Event
    {
    }
}
