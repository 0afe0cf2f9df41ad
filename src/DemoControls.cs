/*
 * Demo key bindings read every frame: L asks the mother ship to add a ship, M and X toggle the
 * mother ship and city models, N reloads the current scene, and the number keys choose one camera
 * from Cameras. Each camera key first deactivates every non-null entry of Cameras and then
 * activates the one at its index, so one view stays on at a time. Cameras must be filled in key
 * order for the views to match their labels.
 */
using UnityEngine;

public class DemoControls : MonoBehaviour
{

    /// <summary>
    /// Receives the AddShip message when L is pressed; while this field is unassigned, the key does
    /// nothing.
    /// </summary>
    public GameObject _MotherShip;

    public JCamera[] Cameras; //Reference to Camera scripts
    public GameObject _MotherShipModel;
    public GameObject _CityModel;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        //Add new ship object
        if (Input.GetKeyDown(KeyCode.L))
        {
            if (_MotherShip != null)
            {
                _MotherShip.SendMessage("AddShip");
            }
        }


        //Manage cameras
        ManageCameras();



        //Show or hide MotherShip model
        if (Input.GetKeyDown(KeyCode.M))
        {
            // Each press flips the model's own active flag, so pressing M twice restores the
            // starting state; nothing happens while the field is unassigned.
            if (_MotherShipModel)
            {
                if (_MotherShipModel.activeSelf)
                {
                    _MotherShipModel.SetActive(false);
                }
                else
                {
                    _MotherShipModel.SetActive(true);
                }
            }

        }

        //Show or Hide City
        if (Input.GetKeyDown(KeyCode.X))
        {

            if (_CityModel)
            {
                if (_CityModel.activeSelf)
                {
                    _CityModel.SetActive(false);
                }
                else
                {
                    _CityModel.SetActive(true);
                }
            }
        }


        //Restart Scene
        if (Input.GetKeyDown(KeyCode.N))
        {
            // Reloads the scene by its build index, rebuilding it from its saved state, so ships
            // added with L are gone afterwards.
            Application.LoadLevel(Application.loadedLevel);
        }
    }

    /// <summary>
    /// Keys 1 to 8 map to Cameras[0] to Cameras[7], and key 0 maps to Cameras[8]; nothing happens
    /// unless the array holds at least two entries.
    /// </summary>
    void ManageCameras()
    {
        //Frontal shot
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            if (Cameras.Length > 1)
            {

                // Deactivation runs before activation because the chosen camera is itself in the
                // array; the reverse order would switch it straight off again.
                foreach (JCamera Cam in Cameras)
                {
                    // Null slots in the array are skipped during deactivation.
                    if (Cam)
                        Cam.Deactivate();
                }

                Cameras[0].Activate();

            }
        }

        //Left Shot
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            if (Cameras.Length > 1)
            {


                foreach (JCamera Cam in Cameras)
                {
                    if (Cam)
                        Cam.Deactivate();
                }


                Cameras[1].Activate();
            }
        }

        //Right Shot
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            if (Cameras.Length > 1)
            {

                foreach (JCamera Cam in Cameras)
                {
                    if (Cam)
                        Cam.Deactivate();
                }


                Cameras[2].Activate();
            }
        }


        //Up Shot
        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            if (Cameras.Length > 1)
            {


                foreach (JCamera Cam in Cameras)
                {
                    if (Cam)
                        Cam.Deactivate();
                }

                Cameras[3].Activate();
            }
        }

        //Bottom Shot
        if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            if (Cameras.Length > 1)
            {


                foreach (JCamera Cam in Cameras)
                {
                    if (Cam)
                        Cam.Deactivate();
                }


                Cameras[4].Activate();
            }
        }

        //Behind Shot
        if (Input.GetKeyDown(KeyCode.Alpha6))
        {
            if (Cameras.Length > 1)
            {

                foreach (JCamera Cam in Cameras)
                {
                    if (Cam)
                        Cam.Deactivate();
                }



                Cameras[5].Activate();
			}
		}

		//Enemy Cam
		if (Input.GetKeyDown (KeyCode.Alpha7)) {
			if (Cameras.Length > 1) {

				foreach (JCamera Cam in Cameras) {
					if (Cam)
						Cam.Deactivate ();
				}

				Cameras [6].Activate ();
			}
		}

        //follow ship
        if (Input.GetKeyDown(KeyCode.Alpha8))
        {
            if (Cameras.Length > 1)
            {

                foreach (JCamera Cam in Cameras)
                {
                    if (Cam)
                        Cam.Deactivate();
                }

                Cameras[7].Activate();
            }
        }

        // Key 0 selects the ninth camera, since there is no Alpha9 binding.
        if (Input.GetKeyDown(KeyCode.Alpha0))
        {
            if (Cameras.Length > 1)
            {

                foreach (JCamera Cam in Cameras)
                {
                    if (Cam)
                        Cam.Deactivate();
                }

                Cameras[8].Activate();
            }
        }
    }


}
