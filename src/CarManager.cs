/*
 * Builds a fixed list of three cars and moves a currentCar cursor forward or back through it with
 * wraparound; both stepping methods set currentCar and return it.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarManager
{
    public Car currentCar;
    public List<Car> cars = new List<Car>();

    public CarManager()
    {
        Init();
    }

    public Car GetNextCar()
    {
        // With no selection yet, the first step selects index 0 instead of advancing.
        if (currentCar == null)
        {
            currentCar = cars[0];
            return cars[0];
        }

        int id = cars.IndexOf(currentCar);
        id += 1;
        if (id > cars.Count - 1)
        {
            id = 0;
        }
        currentCar = cars[id];
        return currentCar;
    }

    public Car GetLastCar()
    {
        // If currentCar is null or absent, IndexOf gives -1, id becomes -2 and wraps to the last
        // car.
        int id = cars.IndexOf(currentCar);
        id -= 1;
        if (id < 0)
        {
            id = cars.Count - 1;
        }
        currentCar = cars[id];
        return currentCar;
    }

    public void Init()
    {
        Car car = new Car();
        car.id = 0;
        car.life = 0;
        car.maxLife = 1;
        car.price = 2000;
        car.name = "BYD";
        car.carLevel = CarLevel.B;
        // Setting Locked writes PlayerPrefs, so car 0 is rewritten on every construction; the
        // other cars keep stored or default values.
        car.Locked = false;
        car.maxSpeed = 110;
        car.maxFuel = 8;
        car.nitrogen = 5;
        car.maxSteerAngle = 25;

        cars.Add(car);

        car = new Car();
        car.id = 1;
        car.life = 0;
        car.maxLife = 2;
        car.price = 4000;
        car.name = "CAMARO";
        car.carLevel = CarLevel.A;
        car.maxSpeed = 150;
        car.maxFuel = 7;
        car.nitrogen = 6;
        car.maxSteerAngle = 25;

        cars.Add(car);

        car = new Car();
        car.id = 2;
        car.life = 0;
        car.maxLife = 3;
        car.price = 4000;
        car.name = "BMW";
        car.carLevel = CarLevel.S;
        car.maxSpeed = 200;
        car.maxFuel = 6;
        car.nitrogen = 7;
        car.maxSteerAngle = 25;

        cars.Add(car);
    }
}
