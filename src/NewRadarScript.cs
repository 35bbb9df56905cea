using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NewRadarScript : MonoBehaviour
{
    private FPSPlayer player;
    private EnemyManager enemyManager;
    private GameObject vehicleManager;

    //Radar properties that can be modified from the Editor
    [Header("Radar properties")]
    [SerializeField]private int distance;
    [SerializeField]private bool mapRotation;
    [SerializeField]private bool shouldEdge;
    [SerializeField]private Sprite navSprites;//ICON reference for the blips
    [SerializeField]private Image navCompass; //Background compass.(Empty gameObject with reference to the component Image)
    [SerializeField]private Image navRadar;   //Radar UI reference.(Empty gameObject with reference to the component Image)
    //End radar properties
    
    //Properties for heights
    [Header("Heights check")]
    [SerializeField]private float timeForChecking;
    [SerializeField]private float heightToCheck;
    [SerializeField]private Color upArrowColor;
    [SerializeField]private Color downArrowColor;
    [SerializeField]private Sprite upArrow;
    [SerializeField]private Sprite downArrow;
    [SerializeField]private float arrowsSize;
    //End heights properties

    //Special Enemies properties
    [Header("Special enemies")]
    [SerializeField]public bool hasSpecialEnemy;
    [SerializeField]private Color specialEnemyColor;
    [SerializeField]private Color specialUpArrowColor;
    [SerializeField]private Color specialDownArrowColor;
    [SerializeField]private float specialArrowSize;

    private Transform[] vehicleChildren;
    private List<Transform> vehicles;
    private bool npcVehiclesExist;

    //Custom timers
    private bool firstTime = true;
    private float radarBufferTime = 1.0f;
    private bool radarBufferTimeActivated = false;
    private bool activeRadar = false;
    private float checkHeightCounter = 0.0f;
    private float startRadarTimeCounter = 0.0f;

    /*The distance is stored in the property distance, so, changes in the UI while in the Editor are not allowed.
     This is a "fix" so users may edit the distance from the Editor while on playmode*/
     public int Distance
    {
        get { return distance;}
        set { distance = value;}
    }

    private void Start() {
        checkHeightCounter = 0.0f;
        startRadarTimeCounter = 0.0f;
        radarBufferTimeActivated = true;
        activeRadar = false;
    }

    /*This reset the variables of the radar only when it is loaded a different scene.*/
    private void OnLevelWasLoaded(int level)
    {
        checkHeightCounter = 0.0f;
        startRadarTimeCounter = 0.0f;
        radarBufferTimeActivated = true;
        activeRadar = false;
    }

    /*This first checks if the actual scene is a normal level. There are some scenes that don't have any enemies.*/
    /*This function is used when the scene is loaded and the timer ends, this way, it makes sure all the other scripts finished loading or preparing (Such as the EnemyManager)*/
    void ConfigureTheRadar(){
        if(SceneManagement.Name.Length>=6 ){
            bool foundLevel = System.Char.IsNumber(SceneManagement.Name[5]);
            if(foundLevel || SceneManagement.Name == "Tutorial"){
                ClearRadar();
                player = Locator.Get<FPSPlayer>();
                enemyManager = Locator.Get<EnemyManager>();

                //Search the NPC vehicles
                if(hasSpecialEnemy){
                    vehicles = new List<Transform>();
                    vehicleManager = GameObject.Find("NPCVehicles");
                    if(vehicleManager){
                        npcVehiclesExist = true;
                        vehicleChildren = vehicleManager.GetComponentsInChildren<Transform>();
                        for (int i = 0; i < vehicleChildren.Length ;i++)
                        {
                            if(vehicleChildren[i].name == "Tank" || vehicleChildren[i].name=="NPC-Helicopter" )
                            {
                                vehicles.Add(vehicleChildren[i]);
                            }
                        }
                    }
                    else{
                        npcVehiclesExist = false;
                    }
                }
                    
                /*We make sure we have a reference to the player and the enemies to make the radar functional */
                if(player && enemyManager){
                    StartTheRadar();
                }
            }
        }
    }

    //Function to start the radar after the timer has ended
    public void StartTheRadar()
    {
        DrawNav();
        if(hasSpecialEnemy && npcVehiclesExist)
        {
            DrawSpecialNav();
        }
        activeRadar = true;
    }

    /*This function deletes all the children of the radar. We use this, because everytime we load the level, we dont know if there's a radar active.*/
    private void ClearRadar()
    {
        for(int i=0;i<transform.childCount;i++){
            Destroy(transform.GetChild(i).gameObject);
        }
    }

    // Update is called once per frame
    private void Update()
    {
        if(radarBufferTimeActivated)
        {
            startRadarTimeCounter+=Time.deltaTime;
            if(startRadarTimeCounter>radarBufferTime)
            {
                radarBufferTimeActivated = false;
                ConfigureTheRadar();
            }
        }

        if(activeRadar)
        {
            checkHeightCounter+=Time.deltaTime;

            if(checkHeightCounter>timeForChecking)
            {
                CheckHeight();
                checkHeightCounter = 0.0f;
            }

            if(mapRotation)//the radar rotates
            {
                Vector3 zRotation = new Vector3(0,0,player.transform.eulerAngles.y);
                transform.eulerAngles = zRotation;
            }
            else//the compass moves inside the radar
            {
                Vector3 zRotationTemp = new Vector3(0,0,-player.transform.eulerAngles.y);
                navCompass.transform.eulerAngles = zRotationTemp;
            }
            //update position of the enemy blips (image)
            UpdateNav();
        }

    }

    private void CheckHeight()
    {
        int numBlips = navRadar.transform.childCount;

        /*We check every blip that is in the radar image*/
        for (int i=0; i < numBlips ; i++)
        { 
            Transform tempBlip = navRadar.transform.GetChild(i);
            Transform tempObject = tempBlip.GetComponent<NavBlipReference>().m_NavBlipReference;
            Transform tempIcon = tempBlip.GetChild(0);

            if(tempObject)
            {
                /*if the height of the enemy is higher than the player it plus a threshold...*/
                if(tempObject.position.y > (player.transform.position.y + heightToCheck))
                {
                    /*The icon should be deactivated:*/
                    tempBlip.gameObject.GetComponent<Image>().enabled = false;

                    /*Used to modify the icon, the tempIcon has the arrow, not the main blip:*/
                    tempIcon.GetComponent<Image>().sprite = upArrow;
                    if(tempBlip.name.Contains("Tank") || tempBlip.name.Contains("Helicopter")){

                        /*Speacial blips: Size and color*/
                        tempIcon.localScale = new Vector3(specialArrowSize,specialArrowSize,specialArrowSize);
                        tempIcon.GetComponent<Image>().color = specialUpArrowColor;
                    }
                    else
                    { 
                        /*Normal blips: Size and color*/
                         tempIcon.localScale = new Vector3(arrowsSize,arrowsSize,arrowsSize);
                        tempIcon.GetComponent<Image>().color = upArrowColor;
                    }
                    //Activate the arrow
                    tempIcon.gameObject.SetActive(true);
                }
                /*ifthe height of the enemy is lower than the player it plus a threshold...*/
                else if(tempObject.position.y < (player.transform.position.y - heightToCheck))
                {
                    /*The icon should be deactivated:*/
                    tempBlip.gameObject.GetComponent<Image>().enabled = false;

                    /*Used to modify the icon, the tempIcon has the arrow, not the main blip:*/
                    tempIcon.GetComponent<Image>().sprite = downArrow;
                    if(tempBlip.name.Contains("Tank") || tempBlip.name.Contains("Helicopter"))
                    {
                        /*Speacial blips: Size and color*/
                        tempIcon.localScale = new Vector3(specialArrowSize,specialArrowSize,specialArrowSize);
                        tempIcon.GetComponent<Image>().color = specialDownArrowColor;
                    }
                    else
                    { 
                        /*Normal blips: Size and color*/
                         tempIcon.localScale = new Vector3(arrowsSize,arrowsSize,arrowsSize);
                        tempIcon.GetComponent<Image>().color = downArrowColor;
                    }
                    //Activate the arrow
                    tempIcon.gameObject.SetActive(true);
                }
                else//the height of the player and the height of the enemy are inside the threshold. No arrow is needed:
                {
                    /*The icon should be activated:*/
                    tempBlip.gameObject.GetComponent<Image>().enabled = true;

                    /*The arrow is disabled turned off:*/
                    tempIcon.gameObject.SetActive(false);    
                }
            }
        }
    }

    /*This function is in charge of updating the postion of the enemy blips*/
    private void UpdateNav()
    {

        int numBlips = navRadar.transform.childCount;

        /*All the child of the radar are iterated*/
        for (int i=0; i < numBlips ; i++)
        {   
            Transform tempBlip = navRadar.transform.GetChild(i);
            Transform tempObject = tempBlip.GetComponent<NavBlipReference>().m_NavBlipReference;
        
            if(tempObject)
            {   
                //Updating the rotation of the blip (put it forward-looking):
                tempBlip.transform.rotation = Quaternion.LookRotation(Vector3.forward);

                /*If the enemy or object moved inside the radar's range...*/
                if (Vector3.SqrMagnitude(tempObject.position - 
                    player.transform.position) <= distance*distance)//squareMagnitude avoids taking the route of the enemy but the straight one.
                {
                    /*...we activate the blip to draw it:*/
                    //First, we check if the blip was previously deactivated:
                    if(!tempBlip.gameObject.activeSelf)
                    {
                        //...if its deactivated, we activate it:
                        tempBlip.gameObject.SetActive(true);
                    }
                    tempBlip.localPosition = GetNavPosition(tempBlip.GetComponent<NavBlipReference>().m_NavBlipReference.position );
                }
                else if(tempBlip.GetComponent<NavBlipReference>().m_EdgeMode)//if the enemies goes outside the range of the radar and the member varible edge mode is true
                {                                                            // we place it as the limit of the radar.
                    tempBlip.gameObject.SetActive(true);
                    tempBlip.localPosition = GetNavPosition(tempBlip.GetComponent<NavBlipReference>().m_NavBlipReference.position);
                    tempBlip.localPosition = tempBlip.localPosition.normalized * distance;//normalize() is used to keep a vector inside a certain limit. Stays in edge
                }
                else if(tempBlip.gameObject.activeSelf)//if the blip was active before, we deactivate it if we dont need to draw edge
                {
                    tempBlip.gameObject.SetActive(false);
                }
            }
            else if(tempBlip.gameObject.activeSelf)//if the blip was active before but the object it is tracking was destroyed, we deactivate it.
            {
                tempBlip.gameObject.SetActive(false);
            }
        }
    }
    
    /*This function draws the ememies' blips. One blip per every soldier in the EnemyManager list*/
    private void DrawNav()
    {   
        for (int i = 0; i < enemyManager.Children; i++)
        {
            Transform tempEnemy = enemyManager[i];
            
            if(tempEnemy)
            {
                //empty gameobject that is the container of the icon and the arrow
                GameObject blip = new GameObject();
                blip.name = "NavMesh_" + tempEnemy.gameObject;
                blip.transform.parent = navRadar.transform;
                blip.transform.localScale = new Vector3(0.05f,0.05f,0.05f);
                blip.transform.localPosition = GetNavPosition(tempEnemy.position);
                blip.AddComponent<Image>().sprite = navSprites;//icon blip

                blip.AddComponent<NavBlipReference>().m_NavBlipReference = tempEnemy; //a reference to which enemy it is linked

                //if shouldEdge is active, edge mode stays on, otherwise, all blips will start as active
                if(shouldEdge){
                    blip.GetComponent<NavBlipReference>().m_EdgeMode = true;
                }
                else{
                    blip.GetComponent<NavBlipReference>().m_EdgeMode = false;
                }

                //if the enemy isn't in the radar's range in the begining, the blip is deactivated
                if (Vector3.SqrMagnitude(player.transform.position - tempEnemy.position) > distance*distance)
                {
                    blip.SetActive(false); 
                }

                // the arrow belonging to the radar
                GameObject arrow = new GameObject();
                arrow.name ="Arrow";
                arrow.transform.parent = blip.transform;
                arrow.transform.localScale = new Vector3(arrowsSize,arrowsSize,arrowsSize);
                arrow.transform.localPosition = Vector3.zero;
                arrow.transform.localEulerAngles = new Vector3(0,0,0);

                arrow.AddComponent<Image>().sprite = upArrow;
                arrow.GetComponent<Image>().color = upArrowColor;
                
                //The arrow is deactivacted on its birth since all the enemies are at the same height as the player.
                arrow.SetActive(false);
            }
        }

    }

    private void DrawSpecialNav()
    {
        /*The same as draw nav, but creates the blips for the special enemies, the NPCs that are in the mission */
        if(vehicles != null && vehicles.Count > 0){
            for (int i = 0; i < vehicles.Count; i++)
            {
                Transform tempEnemy = vehicles[i];
                
                if(tempEnemy && tempEnemy.gameObject.activeInHierarchy && tempEnemy.gameObject.name != "WayPoints")
                {
                    GameObject blip = new GameObject();
                    blip.name = "NavMesh_" + tempEnemy.gameObject;
                    blip.transform.parent = navRadar.transform;
                    blip.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
                    blip.transform.localPosition = GetNavPosition(tempEnemy.position);
                    blip.AddComponent<Image>().sprite = navSprites;
                    blip.GetComponent<Image>().color = specialEnemyColor;

                    blip.AddComponent<NavBlipReference>().m_NavBlipReference = tempEnemy;
                    if(shouldEdge){
                        blip.GetComponent<NavBlipReference>().m_EdgeMode = true;
                    }
                    else{
                        blip.GetComponent<NavBlipReference>().m_EdgeMode = false;
                    }
                    if (Vector3.SqrMagnitude(player.transform.position - tempEnemy.position) > distance*distance)
                    {
                        blip.SetActive(false);
                    }

                    GameObject arrow = new GameObject();
                    arrow.name ="Arrow";
                    arrow.transform.parent = blip.transform;
                    arrow.transform.localScale = new Vector3(specialArrowSize,specialArrowSize,specialArrowSize);
                    arrow.transform.localPosition = Vector3.zero;
                    arrow.transform.localEulerAngles = new Vector3(0,0,0);

                    arrow.AddComponent<Image>().sprite = upArrow;
                    arrow.GetComponent<Image>().color = specialUpArrowColor;
                    arrow.SetActive(false);
                }
            }
        }
    }

    /*The function to calculate the icon position inside the radar*/
    private Vector2 GetNavPosition(Vector3 position)
    {
        Vector3 relativePosition = position - player.transform.position;

        Vector2 finalPos = new Vector2(relativePosition.x,relativePosition.z);
        return finalPos;
    }
}
