/*
 * Forwards arrow hits on one body part's trigger to its CharacterBase. Only objects tagged
 * GameConfig.TEXT_TAG_ARROW count, and only once per arrow after it has left the bow; the arrow is
 * then marked, recorded as this part's hit, reparented here and given this collider. The part type
 * then selects the matching SetCollision method with the arrow's Rigidbody2D velocity, unless the
 * character is immortal.
 */
using UnityEngine;

public class CharacterCollider : MonoBehaviour
{
    /// <summary>
    /// Which part this trigger stands for; it picks the handler in the switch below.
    /// </summary>
    public TYPE_COLLISION type;
    public CharacterBase character;
    
    void OnTriggerEnter2D(Collider2D other)
    {        
        if (other.gameObject.tag == GameConfig.TEXT_TAG_ARROW)
        {      
            ArrowControl arrow = other.gameObject.GetComponent<ArrowControl>();  
            // Setting isCollision below makes an arrow count only in the first trigger it enters;
            // arrows not yet released from the bow never count.
            if (arrow.isCollision || !arrow.isReleaseBow)
            {
                return;
            }
            arrow.isCollision = true;
            character.typeCollision = type;
            // Reparenting lets the arrow move with the part, including after the ragdoll drops.
            other.transform.SetParent(gameObject.transform);            
            arrow.SetCollider(transform);           

            // Types without a case, such as NULL, leave the arrow attached and call nothing.
            switch (type)
            {
                case TYPE_COLLISION.HEAD:
                    if (arrow != null)
                    {       
                        // An immortal character takes no hit: the arrow is hidden and no counter
                        // or effect changes.
                        if (character.isImortal)
                        {                            
                            other.gameObject.SetActive(false);
                        }
                        else
                        {
                            // The arrow's current velocity is passed so a dead character's struck
                            // part can be pushed with half of it.
                            character.SetCollisionHead(other.gameObject.GetComponent<Rigidbody2D>().velocity, arrow);
                        }                       
                    }
                    break;
                case TYPE_COLLISION.RIGHT_HAND:
                    if (arrow != null)
                    {
                        if (character.isImortal)
                        {
                            other.gameObject.SetActive(false);
                        }
                        else
                        {
                            character.SetCollisionHandRight(other.gameObject.GetComponent<Rigidbody2D>().velocity, arrow);
                        }
                    }
                    break;               
                case TYPE_COLLISION.LEFT_HAND:
                    if (arrow != null)
                    {
                        if (character.isImortal)
                        {
                            other.gameObject.SetActive(false);
                        }
                        else
                        {
                            character.SetCollisionHandLeft(other.gameObject.GetComponent<Rigidbody2D>().velocity, arrow);
                        }
                    }
                    break;                
                case TYPE_COLLISION.BODY:
                    if (arrow != null)
                    {
                        if (character.isImortal)
                        {
                            other.gameObject.SetActive(false);
                        }
                        else
                        {
                            character.SetCollisionBody(other.gameObject.GetComponent<Rigidbody2D>().velocity, arrow);
                        }
                    }
                    break;                
                case TYPE_COLLISION.RIGHT_LEG:
                    if (arrow != null)
                    {
                        if (character.isImortal)
                        {
                            other.gameObject.SetActive(false);
                        }
                        else
                        {
                            character.SetCollisionLegRight(other.gameObject.GetComponent<Rigidbody2D>().velocity, arrow);
                        }
                    }
                    break;                 
                case TYPE_COLLISION.LEFT_LEG:
                    if (arrow != null)
                    {
                        if (character.isImortal)
                        {
                            other.gameObject.SetActive(false);
                        }
                        else
                        {
                            character.SetCollisionLegLeft(other.gameObject.GetComponent<Rigidbody2D>().velocity, arrow);
                        }
                    }
                    break;                
            }           
        }
    }
}
