namespace Model.Entities
{
    /// <summary>
    /// Holds raw image file bytes. It stays null until Source is set.
    /// </summary>
    public class Imagen
    {
        //Bytes de la imagen.
        public byte[] Source { get; set; }
    }
}
