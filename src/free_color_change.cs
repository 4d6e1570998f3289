/*
 * Four components each read player_status.board_status in Start and colour their own Image; for
 * every value from 1 to 4 the four pots get four different colours, taken from the cycle green,
 * yellow, blue, red, with each pot one step further along that cycle.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// For board_status 1 to 4 this pot shows green, yellow, blue and red in that order.
/// </summary>
public class pot_1_color : MonoBehaviour
{
    
    Color blue;
    Color green;
    Color red;
    Color yellow;
    // Use this for initialization
    void Start()
    {
        // The custom colours are RGB bytes divided by 255 to give Unity's 0 to 1 range, fully
        // opaque; green uses Unity's built-in Color.green instead.
        blue=new Color(47f/255f,155f/255f,207f/255f,1f); 
        red=new Color(252f/255f,71f/255f,71f/255f,1f);
        yellow=new Color(255f/255f,222f/255f,67f/255f,1f);
        // Any value outside 1 to 4 leaves the Image colour as set in the scene; the Image must be
        // on the same GameObject.
        if (player_status.board_status==1)
        {
            gameObject.GetComponent<Image>().color=Color.green;
        }
        if(player_status.board_status==2)
        {
            gameObject.GetComponent<Image>().color=yellow;
        }
        if(player_status.board_status==3)
        {
            gameObject.GetComponent<Image>().color=blue;
        }
        if(player_status.board_status==4)
        {
            gameObject.GetComponent<Image>().color=red;
        }
    }

}
/// <summary>
/// Shows yellow, blue, red and green for board_status 1 to 4, one step along the cycle from
/// pot_1_color.
/// </summary>
public class pot_2_color : MonoBehaviour
{
    
    Color blue;
    Color green;
    Color red;
    Color yellow;

    // Use this for initialization
    void Start()
    {
        blue=new Color(47f/255f,155f/255f,207f/255f,1f); 
        red=new Color(252f/255f,71f/255f,71f/255f,1f);
        yellow=new Color(255f/255f,222f/255f,67f/255f,1f);
        if (player_status.board_status==1)
        {
            gameObject.GetComponent<Image>().color=yellow;
        }
        if(player_status.board_status==2)
        {
            gameObject.GetComponent<Image>().color=blue;
        }
        if(player_status.board_status==3)
        {
            gameObject.GetComponent<Image>().color=red;
        }
        if(player_status.board_status==4)
        {
            gameObject.GetComponent<Image>().color=Color.green;
        }
    }

}
/// <summary>
/// Shows blue, red, green and yellow for board_status 1 to 4.
/// </summary>
public class pot_3_color : MonoBehaviour
{
    
    Color blue;
    Color green;
    Color red;
    Color yellow;

    // Use this for initialization
    void Start()
    {
        blue=new Color(47f/255f,155f/255f,207f/255f,1f); 
        red=new Color(252f/255f,71f/255f,71f/255f,1f);
        yellow=new Color(255f/255f,222f/255f,67f/255f,1f);
        if (player_status.board_status==1)
        {
            gameObject.GetComponent<Image>().color=blue;
        }
        if(player_status.board_status==2)
        {
            gameObject.GetComponent<Image>().color=red;
        }
        if(player_status.board_status==3)
        {
            gameObject.GetComponent<Image>().color=Color.green;
        }
        if(player_status.board_status==4)
        {
            gameObject.GetComponent<Image>().color=yellow;
        }
    }

}
/// <summary>
/// Shows red, green, yellow and blue for board_status 1 to 4; read side by side, the four classes
/// never repeat a colour for the same value.
/// </summary>
public class pot_4_color : MonoBehaviour
{
    
    Color blue;
    Color green;
    Color red;
    Color yellow;

    // Use this for initialization
    void Start()
    {
        blue=new Color(47f/255f,155f/255f,207f/255f,1f); 
        red=new Color(252f/255f,71f/255f,71f/255f,1f);
        yellow=new Color(255f/255f,222f/255f,67f/255f,1f);
        if (player_status.board_status==1)
        {
            gameObject.GetComponent<Image>().color=red;
        }
        if(player_status.board_status==2)
        {
            gameObject.GetComponent<Image>().color=Color.green;
        }
        if(player_status.board_status==3)
        {
            gameObject.GetComponent<Image>().color=yellow;
        }
        if(player_status.board_status==4)
        {
            gameObject.GetComponent<Image>().color=blue;
        }
    }

}
