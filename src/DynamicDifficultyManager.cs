using UnityEngine;

public class DynamicDifficultyManager : MonoBehaviour {
    //The smallest interval (percent) by which the speed increases or decreases
    public float m_Increment;
    //What range is being used
    enum DifficultyRange { easy, medium, hard };
    private DifficultyRange m_DifficultySetting; //Which setting is currently being used
    private DifficultyRange m_EasySetting;       //Setting for easy range (0 - easy, 3 - medium)
    private DifficultyRange m_MediumSetting;     //Setting for medium range (3 - medium, 6 - hard)
    private DifficultyRange m_HardSetting;       //Setting for hard range (6 - hard, 9 - harder)

    private float[] m_DifficultyLevels = new float[9]; //Possible difficulty values

    public int m_TimesToDieToLower; //How many deaths before the difficulty is lowered

    private int m_EasyDeaths = 0;   //How many deaths in the easy range
    private int m_MediumDeaths = 0; //How many deaths in the medium range
    private int m_HardDeaths = 0;   //How many deaths in the hard range

    private int m_DifficultyIndex = 0; //Current index of the difficulty level array

    private static DynamicDifficultyManager instance = null;

    //Accessor for the object
    public static DynamicDifficultyManager Instance
    {
        get { return instance; }
    }

	private void Awake()
	{
		if(instance == null)
		{
            instance = this;
            Locator.Add(this, false);
        }
		
		StartDifficulties();
		AssignIncrements();

        //Setting the initial difficulty to medium
        DifficultySelected(1);
	}

    //Sets all the ranges to medium at the start of the game
	private void StartDifficulties()
	{
		m_EasySetting = DifficultyRange.medium;
		m_MediumSetting = DifficultyRange.medium;
		m_HardSetting = DifficultyRange.medium;
	}

    //Creates the array of difficulty values using the increment
	private void AssignIncrements()
	{
		m_DifficultyLevels[4] = 1.0f;

		for(int i = 3; i > -1; i--)
		{
			m_DifficultyLevels[i] = m_DifficultyLevels[i + 1] - m_Increment;
		}

		for(int i = 5; i < 9; i++)
		{
			m_DifficultyLevels[i] = m_DifficultyLevels[i - 1] + m_Increment;
		}
	}

    //Accessor for the selected difficulty
    public int GetDifficultyHighlight()
    {
        return (int)m_DifficultySetting;
    }

    //Accessor for the difficulty one step above the current one
    public float GetPreviousDifficulty()
    {
        return m_DifficultyLevels[m_DifficultyIndex + 1];
    }

    //Accessor for the current difficulty
    public float GetDifficulty()
    {
        return m_DifficultyLevels[m_DifficultyIndex];
    }

    //Sets the difficulty to either low, medium or high
    public void DifficultySelected(int Difficulty)
    {
        switch(Difficulty)
        {
            case 0:
                m_DifficultyIndex = (int)m_EasySetting;
                m_DifficultySetting = DifficultyRange.easy;
                break;
            case 1:
                m_DifficultyIndex = 3 + (int)m_MediumSetting;
                m_DifficultySetting = DifficultyRange.medium;
                break;
            case 2:
                m_DifficultyIndex = 6 + (int)m_HardSetting;
                m_DifficultySetting = DifficultyRange.hard;
                break;
        }
    }

    //When the player wins a round, function to increase the difficulty
    public void IncrementDifficulty()
    {
        switch (m_DifficultySetting)
        {
            //If the player is in the easy range
            case DifficultyRange.easy:
                {
                    if (m_EasySetting == DifficultyRange.easy)
                    {
                        m_EasySetting = DifficultyRange.medium;
                    }
                    else if (m_EasySetting == DifficultyRange.medium)
                    {
                        m_EasySetting = DifficultyRange.hard;
                    }

                    m_DifficultyIndex = (int)m_EasySetting;
                }
                break;

            //If the player is in the medium range
            case DifficultyRange.medium:
                {
                    if (m_MediumSetting == DifficultyRange.easy)
                    {
                        m_MediumSetting = DifficultyRange.medium;
                    }
                    else if (m_MediumSetting == DifficultyRange.medium)
                    {
                        m_MediumSetting = DifficultyRange.hard;
                    }

                    m_DifficultyIndex = 3 + (int)m_MediumSetting;
                }
                break;

            //If the player is in the hard range
            case DifficultyRange.hard:
                {
                    if (m_HardSetting == DifficultyRange.easy)
                    {
                        m_HardSetting = DifficultyRange.medium;
                    }
                    else if (m_HardSetting == DifficultyRange.medium)
                    {
                        m_HardSetting = DifficultyRange.hard;
                    }

                    m_DifficultyIndex = 6 + (int)m_HardSetting;
                }
                break;
            }
    }

    //When the player dies in a round, function to decrease the difficulty
    public void IncrementDeath()
    {
        int index = m_DifficultyIndex;
        switch (m_DifficultySetting)
        {
            //If the player is in the easy range
            case DifficultyRange.easy:
                {
                    m_EasyDeaths++;

                    //If the player failed enough times and the setting can still be lowered
                    if (m_EasyDeaths >= m_TimesToDieToLower && m_EasySetting != DifficultyRange.easy)
                    {
                        m_EasyDeaths = 0;

                        if (m_EasySetting == DifficultyRange.hard)
                        {
                            m_EasySetting = DifficultyRange.medium;
                        }
                        else if (m_EasySetting == DifficultyRange.medium)
                        {
                            m_EasySetting = DifficultyRange.easy;
                        }

                        m_DifficultyIndex = (int)m_EasySetting;
                    }
                }
                break;

            //If the player is in the medium range
            case DifficultyRange.medium:
                {
                    m_MediumDeaths++;

                    //If the player failed enough times and the setting can still be lowered
                    if (m_MediumDeaths >= m_TimesToDieToLower && m_MediumSetting != DifficultyRange.easy)
                    {
                        m_MediumDeaths = 0;

                        if (m_MediumSetting == DifficultyRange.hard)
                        {
                            m_MediumSetting = DifficultyRange.medium;
                        }
                        else if (m_MediumSetting == DifficultyRange.medium)
                        {
                            m_MediumSetting = DifficultyRange.easy;
                        }

                        m_DifficultyIndex = 3 + (int)m_MediumSetting;
                    }
                }
                break;

            //If the player is in the hard range
            case DifficultyRange.hard:
                {
                    m_HardDeaths++;

                    //If the player failed enough times and the setting can still be lowered
                    if (m_HardDeaths >= m_TimesToDieToLower && m_HardSetting != DifficultyRange.easy)
                    {
                        m_HardDeaths = 0;

                        if (m_HardSetting == DifficultyRange.hard)
                        {
                            m_HardSetting = DifficultyRange.medium;
                        }
                        else if (m_HardSetting == DifficultyRange.medium)
                        {
                            m_HardSetting = DifficultyRange.easy;
                        }

                        m_DifficultyIndex = 6 + (int)m_HardSetting;
                    }
                }
                break;
        }

        if (index != m_DifficultyIndex)
            SendMessage();
    }

    //Sends a message to all the enemies
    private void SendMessage()
    {
        EnemyManager enemyManager = Locator.Get<EnemyManager>();

        if (!enemyManager)
        {
            return;
        }

        foreach (Enemy enemy in enemyManager.Enemies)
        {
            if (!enemy)
            {
                continue;
            }

            enemy.SendMessage("RecalculateDifficulty", SendMessageOptions.DontRequireReceiver);
        }
    }
}
