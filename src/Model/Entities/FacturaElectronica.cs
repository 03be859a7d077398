using System;

namespace Model.Entities
{
    /// <summary>
    /// FechaEmision 2026-12-10 with PlazoCredito 30 makes the document due on 2027-01-09.
    /// </summary>
    public class FacturaElectronica
    {
        public string NumeroConsecutivo { get; set; }
        public DateTime FechaEmision { get; set; }
        //Dias de credito; la fecha de vencimiento es FechaEmision mas este plazo.
        public int PlazoCredito { get; set; }
        public string Clave { get; set; }
        public NotaCreditoElectronicaEmisor Emisor { get; set; }
    }
}
