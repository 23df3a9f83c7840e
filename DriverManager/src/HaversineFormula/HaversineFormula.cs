namespace HaversineFormula
{
    /// <summary>
    /// Tipo de distancia.
    /// </summary>
    public enum DistanceType
    {
        /// <summary>
        /// Millas nauticas.
        /// </summary>
        Miles,

        /// <summary>
        /// Kilometros.
        /// </summary>
        Kilometers
    } // enum DistanceType

    /// <summary>
    /// Estructura que guarda una posicion.
    /// </summary>
    public struct Position
    {
        /// <summary>
        /// Latitud.
        /// </summary>
        public double Latitude;

        /// <summary>
        /// Longitud.
        /// </summary>
        public double Longitude;
    } // struct Position
} // namespace HaversineFormula
