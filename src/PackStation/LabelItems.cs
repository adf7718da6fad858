/*
 * Groups nine separately named ElementAttributes, one per label item, for use as one unit. The
 * constructor creates every element, so a fresh instance never returns null from any property.
 * Dispose only sets the references to null and releases nothing else, so any read after Dispose
 * returns null.
 */
using System;

namespace PackStation
{
    public class LabelItems : IDisposable
    {
        // Construtor
        public LabelItems()
        {
            // Each property gets its own new instance, so changing one element leaves the others
            // as they were, unless a caller assigns the same object to two properties.
            BoxNumber = new ElementAttributes();
            WarehouseNumber = new ElementAttributes();
            HandlingUnit = new ElementAttributes();
            EquipmentNumber = new ElementAttributes();
            Finish = new ElementAttributes();
            MaterialNumber = new ElementAttributes();
            FinishDate = new ElementAttributes();
            SalesOrderLine = new ElementAttributes();
            ProductionOrder = new ElementAttributes();
        }
        // Liste mit Elementattributen, die vor der Produktion definiert worden ist.
        public ElementAttributes BoxNumber { get; set; }
        public ElementAttributes WarehouseNumber { get; set; }
        public ElementAttributes HandlingUnit { get; set; }
        public ElementAttributes EquipmentNumber { get; set; }
        public ElementAttributes Finish { get; set; }
        public ElementAttributes MaterialNumber { get; set; }
        public ElementAttributes FinishDate { get; set; }
        public ElementAttributes SalesOrderLine { get; set; }
        public ElementAttributes ProductionOrder { get; set; }


        public void Dispose()
        {
            // Calling Dispose again only assigns null again, and callers can still set new
            // elements afterwards.
            BoxNumber = null;
            WarehouseNumber = null;
            HandlingUnit = null;
            EquipmentNumber = null;
            Finish = null;
            MaterialNumber = null;
            FinishDate = null;
            SalesOrderLine = null;
            ProductionOrder = null;
        }
    }
}
