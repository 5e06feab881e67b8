/*
 * Builds two views over the product names the controller offers for new projects: one flat and one
 * grouped by product group. The constructor flattens the controller's group-to-names dictionary
 * into Products rows, keeping each name's group. With a null controller, both views wrap an empty
 * list.
 */
using Dorrevia.Framework;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Data;

namespace Dorrevia.T4CClient

{
    [ExcludeFromCodeCoverage]
    public class ProductsViewModel
    {
        public ICollectionView Product { get; private set; }
        public ICollectionView GroupedProducts { get; private set; }

        /// <summary>
        /// Plain row type. The grouped view groups by the property name "Group", so renaming that
        /// property breaks the grouping.
        /// </summary>
        public class Products
        {
            string productName = string.Empty;
            public string ProductName
            {
                get { return productName; }
                set
                {
                    productName = value;
                }
            }
            string group = string.Empty;
            public string Group
            {
                get { return group; }
                set
                {
                    group = value;
                }
            }
        }

        public ProductsViewModel(IController Controller)
        {
            List<Products> productsList = new List<Products>();

            if(Controller != null)
            {
                Dictionary<string, string[]> ProductsList;
                // The controller must return a non-null dictionary whose arrays are non-null, or
                // the loops below throw.
                Controller.GetCreateNewProductsList(out ProductsList);
                
                foreach(var Group in ProductsList.Keys)
                {
                    string[] products = null;
                    ProductsList.TryGetValue(Group, out products);
                    // Rows keep dictionary and array order; {"A": ["x","y"]} gives (x, A) then (y,
                    // A).
                    for(int i=0; i< products.Length; i++)
                    {
                        productsList.Add(new Products()
                        {
                            ProductName = products[i],
                            Group = Group
                        });
                    }
                }
            }
           
            Product = CollectionViewSource.GetDefaultView(productsList);
            
            // A separate ListCollectionView carries the grouping, so the flat Product view stays
            // ungrouped.
            GroupedProducts = new ListCollectionView(productsList);
            GroupedProducts.GroupDescriptions.Add(new PropertyGroupDescription("Group"));
        }
    }
}
