namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// Repreaent a sharepoint url parts.
    /// </summary>
    public class SPUrlParts
    {
        /// <summary>
        /// The site part, e.g. sites/mySite
        /// </summary>
        public string site;
        /// <summary>
        /// The document library part, e.g. mydocuments
        /// </summary>
        public string documentLibrary;
        /// <summary>
        /// The path after document library part, e.g. myfolder/myfile.dox
        /// </summary>
        public string pathAfterDocLib;
    }
}
