/*
 * Entity object whose entity component is the Playmat entry of its entities collection.
 */
using solnerex.core.match;
using zen.match.data;

namespace zen.src.match.data {
  public class ZenPlaymat : ZenEntityObject{
    override protected EntityComponent getEntity(){
      return this.entities.Playmat;
    }
  }
}
