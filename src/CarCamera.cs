using UnityEngine;

/// <summary>
/// Chase camera. Update computes tilt, field of view, swipe input and height, and LateUpdate places
/// the camera after the car has moved that frame.
/// </summary>
public class CarCamera : MonoBehaviour
{

    public Transform playerCar;
    public Rigidbody playerRigid;
    Camera cam;
    private float defaultHeight;
    private float tiltAngle;
    public float distance = 10.0f;
    public float height = 5.0f;
    public float heightOffset = 0.75f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;
    public float minimumFOV = 50.0f;
    public float maximumFOV = 70.0f;
    public float maximumTilt = 15f;
    GameObject pointRot;
    float beginHeght;
    float timerHeight = 2f;

    private void OnEnable()
    {
        Messenger<GameObject>.AddListener("choseCar", ChoseCar);
    }

    private void OnDisable()
    {
        Messenger<GameObject>.RemoveListener("choseCar", ChoseCar);
    }

    void Start()
    {
        beginHeght = height;
    }

    /// <summary> Выбор машины Листаетелем </summary>
    private void ChoseCar(GameObject car)
    {
        playerCar = car.transform;
        if (!playerCar)
            return;

        playerRigid = playerCar.GetComponent<Rigidbody>();
        cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        pointRot = car.GetComponent<RCCCarControllerV2>().camRot;
    }

    /// <summary> Расчёт проскальзывания и наклона камеры в зависимости от скорости автомобиля</summary>
    void Update()
    {
        if (!playerCar)
            return;
        // Refetches the body and pivot when the followed car changes its Rigidbody, or when no
        // pivot was fetched yet (a car set in the inspector).
        if (playerRigid != playerCar.GetComponent<Rigidbody>() || !pointRot)
        {
            playerRigid = playerCar.GetComponent<Rigidbody>();
            pointRot = playerCar.GetComponent<RCCCarControllerV2>().camRot;
        }

        // Sideways local speed times 2, clamped to ±35 and eased at rate 2 per second. For
        // example, 10 m/s sideways targets 20°, but LateUpdate caps the roll at ±10.
        tiltAngle = Mathf.Lerp(tiltAngle, Mathf.Clamp(playerCar.InverseTransformDirection(playerRigid.velocity).x * 2f, -35f, 35f), Time.deltaTime * 2f);

        if (!cam)
            cam = GetComponent<Camera>();

        // Speed × 3 / 150 gives the blend factor, and Lerp clamps it to 0..1. With defaults, 25
        // m/s gives 60°, and 50 m/s or more gives the full 70°.
        cam.fieldOfView = Mathf.Lerp(minimumFOV, maximumFOV, ((playerRigid.velocity.magnitude * 3.0f) / 150f));


        // Swipe to rotate and change height
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved) //проверяем движение касания
            {
                // Only swipes in the top 40% of the screen and right of the left third move the
                // camera, leaving other areas for driving input.
                if (Input.GetTouch(0).position.y > Screen.height * 0.6f) //проверяем координату касания в верхней части экрана
                {
                    // Get touch delta
                    if (Input.GetTouch(0).position.x > Screen.width * 0.3f) //проверяем, что касание правее левой трети экрана
                    {
                        Vector2 td = Input.GetTouch(0).deltaPosition;

                        // Rotate the camera around the target using touch delta
                        pointRot.transform.Rotate(new Vector3(0, -td.x * 15 * Time.deltaTime, 0));

                        // Swiping up lowers the camera while above 0.3, and swiping down raises it
                        // while below 10. beginHeght records the chosen height to return to.
                        if ((height > 0.3f && td.y > 0f) || (height < 10f && td.y < 0f))
                        {
                            height -= td.y * Time.deltaTime * 2f;
                            beginHeght = height;
                        }
                    }
                    
                }
            }
        }

        RaycastHit hit;
        float groundDistance = 0f;
        if(Physics.Raycast(transform.position, -Vector3.up, out hit)){
            groundDistance = hit.distance;
        }

        // A ground hit within 1 m, or no hit at all (distance stays 0), lifts the camera 8 per
        // second and restarts the 2 s timer. After 2 s clear, the camera sinks at 0.5 per second
        // back to beginHeght.
        if(groundDistance < 1f){
            height += Time.deltaTime * 8f;
            timerHeight = 2;
        } else {
            if(height > beginHeght && timerHeight <= 0){
                height -= Time.deltaTime * 0.5f;
            } else {
                timerHeight -= Time.deltaTime;
            }
        }
    }

    void LateUpdate()
    {
        if (!playerCar || !playerRigid) return;

        // Calculate the position of playerCar
        float distanceZ = playerRigid.transform.InverseTransformDirection(playerRigid.velocity).z * 3f;

        float wantedRotationAngle = pointRot.transform.eulerAngles.y; // не Х а Y
        // Height is measured above the rotation pivot, not the car body.
        float wantedHeight = pointRot.transform.position.y + height;

        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;

        // Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

        // Damp the height
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        // Convert the angle into a rotation
        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target
        transform.position = playerCar.position;

        transform.position -= currentRotation * Vector3.forward * distance;

        // Set the height of the camera
        transform.position = new Vector3(transform.position.x, currentHeight + defaultHeight, transform.position.z);

        // Always look at the target
        transform.LookAt(new Vector3(playerCar.position.x, playerCar.position.y + heightOffset, playerCar.position.z));
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, Mathf.Clamp(tiltAngle, -10f, 10f));
    }

}
