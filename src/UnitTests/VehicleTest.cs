/*
 * Checks that Vehicle.DeepCopy of a locomotive, passenger car and cargo car returns vehicles of
 * the same runtime types in the same order.
 */
using System.Collections.Generic;
using System.Linq;
using Game.Train;
using NUnit.Framework;

namespace UnitTests
{
    public class VehicleTest
    {
        [Test]
        public void DeepCopyKeepsKindsAndOrder()
        {
            var consist = new List<Vehicle> {new Locomotive(), new PassengerCar(), new CargoCar()};
            var copy = Vehicle.DeepCopy(consist);
            Assert.That(copy.Select(vehicle => vehicle.GetType()), Is.EqualTo(consist.Select(vehicle => vehicle.GetType())));
        }
    }
}
