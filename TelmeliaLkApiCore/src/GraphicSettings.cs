using System.Collections.Generic;
using Telmelia.Lk.Api.Service.DC;

namespace Telmelia.Lk.Api.Core
{
    /// <summary>
    /// Options for elevation drawings and thumbnails.
    /// </summary>
    public class GraphicSettings
    {
        /// <summary>
        /// Specifies the element view.
        /// </summary>
        /// <value>
        /// The view.
        /// </value>
        public View View { get; set; }

        /// <summary>
        /// Specifies the picture format, such as BMP, PNG or JPG.
        /// </summary>
        /// <value>
        /// The format.
        /// </value>
        public string Format { get; set; }

        /// <summary>
        /// Contains a dictionary of parameter names as keys and parameter values as dictionary item values.
        /// </summary>
        /// <value>
        /// The parameters.
        /// </value>
        public Dictionary<string, string> Parameters { get; set; }
    }
}
