namespace UssManagement
{
    /// <summary>
    /// Component that the program knows and registers with the download service
    /// </summary>
    public class RegisteredComponent
    {
        /// <summary>
        /// The three short names together identify a component. Registration matches components on
        /// all three.
        /// </summary>
        public string SuiteShortName { get; set; }

        public string ShortName { get; set; }

        public string SchemaShortVersion { get; set; }
    }
}
