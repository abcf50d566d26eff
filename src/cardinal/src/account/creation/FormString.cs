/*
 * String form value that turns null into an empty string, both on construction and in SetValue.
 * GetValue therefore never returns null.
 */
using solnerex.core.data.composition;

namespace cardinal.src.account.creation
{
   public abstract class FormString : DataComponent
   {
      private string value;
      
      protected FormString(string value)
      {
         this.value = value ?? string.Empty;
      }
      
      public string GetValue()
      {
         return value;
      }
      
      public virtual void SetValue(string value)
      {
         this.value = value ?? string.Empty;
      }
   }
}
