using System.Collections.Generic;
using GaldaLia.Classes.Product;

namespace GaldaLia.Classes.Posts
{
    /// <summary>
    /// The product of a post: an empty list when there is none, else the product.
    /// </summary>
    public struct ProductUnion
    {
        public List<object> AnythingArray;
        public ProductDataObject ProductClass;
    }
}
