/*
 * Acts as a one-way binding converter that looks up a value in a string-keyed dictionary, using
 * the binding's converter parameter as the key, and passes any other value through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Microsoft.Samples.PictureViewer
{
    public class DictionaryConverter : IValueConverter
    {


        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            IDictionary<string, object> dictionary = value as IDictionary<string, object>;
            if (dictionary != null)
            {
                // The key is the parameter's ToString, so a null parameter throws here, and a key
                // absent from the dictionary makes the indexer throw rather than yield null.
                return dictionary[parameter.ToString()];
            }
            else
            {
                return value;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
