using UnityEngine;

public class NPCStreetSpawn : MonoBehaviour
{
    public NPCStreet street;//Родитель
    public int spawnPointId;
    public SWS.PathManager pathContainer;
    public GameObject playerCar;
    public GameObject npCarPrefab;
    public bool reverse;
    public int childCount;//Кол-во созданных машин на этом спавнере

    GameObject npCar;
    string playerColliderName = "CarViewCollider";
    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// Only the player's collider named CarViewCollider spawns a car. All other colliders are
    /// ignored.
    /// </summary>
    private void OnTriggerEnter(Collider other)//Если в зоне триггера оказался игрок создаем машину на текущей позиции
    {
        if (other.name == playerColliderName)
        {
            CreateNPCar();
        }
    }

    public void CreateNPCar()//Создаем нпц-машину
    {
        // All three limits are checked before any counter is raised: one car per spawner, the
        // global StreetSettings limit, and the street's maxCars.
        if (childCount != 0) return; //Если уже заспавнена машина на этой точке - не спавним новую. Машина на этой точке еще не доехала до финиша
        if (!StreetSettings.CheckEmptyCar()) return; //Если машин создано уже в сумме больше чем в настройках - не спавним новую.
        if (!street.CheckEmptyNPC()) return; //Если на улице заспавнена уже машина и максимум разрешенный - спавнер не создаст новую.
        street.AddNPC();//Увеличить число созданных машин на этой улице
        childCount++; //+1 ребенок
        npCar = Instantiate(npCarPrefab); //Создаем префаб машины
        npCar.transform.parent = transform;//Родитель - спавнер
        npCar.transform.position = transform.position;//Позиция спавнера

        //Заполняем поля машины
        npCar.GetComponent<StreetNPC>().spawnPointId = spawnPointId;
        npCar.GetComponent<StreetNPC>().spawn = this;
        npCar.GetComponent<StreetNPC>().pathContainer = pathContainer;
        npCar.GetComponent<StreetNPC>().playerCar = playerCar;
        npCar.GetComponent<StreetNPC>().reverse = reverse;

        npCar.SetActive(true);

        StreetSettings.AddCar();
    }

    /// <summary>
    /// Decrements both the global and the street counters even if no car exists. Call it exactly
    /// once per spawned car so the counts stay balanced.
    /// </summary>
    public void DestroyNPCar()//Удаляем нпц-машину
    {
        Destroy(npCar);
        npCar = null;
        childCount = 0;
        StreetSettings.DestroyCar();//Обновляем счетчик общий в настройках
        street.DestroyNPC();//Обновляем счетчик для улицы.
    }
}
