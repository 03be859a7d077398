using System;

namespace Model.Entities
{
    public class FacturaElectronica
    {
        public string NumeroConsecutivo { get; set; }
        public DateTime FechaEmision { get; set; }
        public string Clave { get; set; }
        public NotaCreditoElectronicaEmisor Emisor { get; set; }
    }
}
