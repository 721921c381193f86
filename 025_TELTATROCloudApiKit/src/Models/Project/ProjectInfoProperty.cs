/*
 * Turns one labelled value into display text. Value returns the first non-null result among a
 * local date string, a file size string and a plain string.
 */
using TELTATRO.CoreKit;
using System;

namespace TELTATRO.CloudApiKit.Models.Project
{
   public class ProjectInfoProperty
   {
      public string Label
      {
         get; set;
      }

      public object PropertyValue
      {
         get; set;
      }

      public bool IsFileSize
      {
         get; set;
      }

      /// <summary>
      /// Example: a DateTime PropertyValue with IsFileSize true still yields the date text, because
      /// the date check runs first.
      /// </summary>
      public object Value
      {
         get
         {
            if (null != DateTimeProperty)
            {
               return DateTimeProperty;
            }
            if (null != FileSizeProperty)
            {
               return FileSizeProperty;
            }
            return StringProperty;
         }
      }

      private string DateTimeProperty
      {
         get
         {
            if (!(PropertyValue is DateTime d))
            {
               return null;
            }
            // ToLocalTime treats an Unspecified kind as UTC; "g" gives the short date and short
            // time in the current culture.
            DateTime local = d.ToLocalTime();
            return local.ToString("g");
         }
      }

      private string FileSizeProperty
      {
         get
         {
            if (!IsFileSize) return null;
            // Convert.ToInt64 returns 0 for null and throws for values that cannot convert, such
            // as non-numeric text.
            return StringHelpers.FileSizeUIString(Convert.ToInt64(PropertyValue));
         }
      }

      private string StringProperty
      {
         get
         {
            if (IsFileSize) return null;
            return PropertyValue?.ToString();
         }
      }
   }
}
