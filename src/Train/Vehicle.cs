/*
 * Vehicles come in three concrete kinds that differ only in whether they have a control post,
 * which only the locomotive has. DeepCopy rebuilds a list by recording each vehicle's concrete
 * kind in a serializable SavedVehicle and then constructing a fresh instance of that kind. The
 * copy keeps the original order but holds new objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Game.Train {
    public abstract class Vehicle {
        public abstract bool HasControlPost { get; }

        public static List<Vehicle> DeepCopy(List<Vehicle> prototypeVehicles) {
            return prototypeVehicles.Select(vehicle => new SavedVehicle(vehicle).Load()).ToList();
        }

        [Serializable]
        public class SavedVehicle {
            enum VehicleType { Passenger, Cargo, Locomotive };
            /// <summary>
            /// The kind is the only thing saved, since the vehicles shown carry no other state.
            /// </summary>
            private readonly VehicleType type;

            /// <summary>
            /// Any subclass other than these three throws here, so a new vehicle kind must be added
            /// to this chain and to Load.
            /// </summary>
            public SavedVehicle(Vehicle vehicle) {
                if (vehicle is PassengerCar) type = VehicleType.Passenger;
                else if (vehicle is CargoCar) type = VehicleType.Cargo;
                else if (vehicle is Locomotive) type = VehicleType.Locomotive;
                else throw new Exception("Cannot save type " + vehicle);
            }

            public Vehicle Load() {
                switch(type) {
                    case VehicleType.Cargo: return new CargoCar();
                    case VehicleType.Passenger: return new PassengerCar();
                    case VehicleType.Locomotive: return new Locomotive();
                    default: throw new Exception("Cannoed load vehicel type " + type);
                }
            }
        }
    }

    public class PassengerCar : Vehicle {
        public override bool HasControlPost => false;
    }

    public class CargoCar : Vehicle {
        public override bool HasControlPost => false;
    }

    public class Locomotive : Vehicle {
        public override bool HasControlPost => true;
    }
}
