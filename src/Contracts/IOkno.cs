namespace ZarzadzanieHotelem.Contracts {
    /// <summary>
    /// Interfejs wszystkich klas widoków.
    /// </summary>
    public interface IOkno
    {
        /// <summary>
        /// Właściwość przechowująca ID widoku.
        /// </summary>
        int ActiveKey { get; set; }

        /// <summary>
        /// Przechowuje nazwę widoku.
        /// </summary>
        string WindowTitle { get; set; }

        /// <summary>
        /// Preferowana szerokość widoku.
        /// </summary>
        double PrefferedWidth { get; }

        /// <summary>
        /// Preferowana wysokość widoku.
        /// </summary>
        double PrefferedHeight { get; }
    }
}
